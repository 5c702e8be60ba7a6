using UnityEngine;

/// <summary>
/// Our own banner (prefab "bannerInterstitial"): a tap on it opens destino.
/// </summary>
public class bannerNuestro : MonoBehaviour {
	
	public string destino;
	RaycastHit hit;
	
	void Update () {
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray = GameObject.Find("personaje").GetComponent<personajeMov>().camaraFront.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit, 100) && hit.transform == transform)
				Application.OpenURL(destino);
		}
	}
}
