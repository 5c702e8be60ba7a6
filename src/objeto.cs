using UnityEngine;

/// <summary>
/// The pick-ups that plataformaScheduler places (prefabs "resorte", "cohete", "iman", "yunque"): each
/// takes effect when the character's body touches it.
/// </summary>
public class objeto : MonoBehaviour {
	
	void OnTriggerEnter2D (Collider2D other)
	{
		personajeMov personaje = GameObject.Find("personaje").GetComponent<personajeMov>();
		if(other.gameObject != personaje.cuerpoCollider)
			return;
		string tipo = gameObject.name.Replace("(Clone)", "");
		if(tipo == "resorte")
			personaje.tomoResorte();
		else if(tipo == "yunque")
			personaje.pegaJunque();
		else
		{
			GameObject.Find("plataformaScheduler").GetComponent<plataformaScheduler>().eliminarResortesYPowerUps(tipo);
			personaje.StartCoroutine(personaje.powerUp(tipo));
		}
	}
}
