using UnityEngine;

/// <summary>
/// A coin of the scheduler's pool: touched by the character's body it counts one and goes back to the
/// pool; deboAtraer (the magnet) makes it fly to the character.
/// </summary>
public class Moneda : MonoBehaviour {
	
	bool atraer = false;
	float VELOCIDAD = 10;
	personajeMov personaje;
	
	void Start () {
		personaje = GameObject.Find("personaje").GetComponent<personajeMov>();
	}
	
	void Update () {
		if(atraer)
			transform.position = transform.position + (personaje.transform.position - transform.position) * (VELOCIDAD * Time.deltaTime);
	}
	
	public void deboAtraer ()
	{
		atraer = true;
	}
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if(other.gameObject == personaje.cuerpoCollider)
		{
			personaje.incrementarScore();
			atraer = false;
			gameObject.active = false;
		}
	}
}
