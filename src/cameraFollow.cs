using UnityEngine;

/// <summary>
/// The camera follows the character up and never goes down; while esComun is false (the rocket) it
/// keeps to the character.
/// </summary>
public class cameraFollow : MonoBehaviour {
	
	public bool esComun = true;
	public GameObject personaje;
	
	void Update () {
		Vector3 pos = transform.position;
		if(!esComun || personaje.transform.position.y > pos.y)
			pos.y = personaje.transform.position.y;
		transform.position = pos;
	}
}
