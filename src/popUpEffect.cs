using UnityEngine;

/// <summary>
/// Grows the scale by 0.3 after TIME_TO_START seconds, shrinks back, then stops.
/// </summary>
public class popUpEffect : MonoBehaviour {
	
	bool termine =false;
	bool decrementar = false;
	
	public float TIME_TO_START ;//tiempo para que empieze la animacion
	float timeComienzo;//tiempo de comienzo para iniciar la funcion
	
	bool primeraVez = true;
	
	float VELOCIDADCTTE = 80;
	
	 /// <summary>
	 /// The start scale, which the final snap restores.
	 /// </summary>
	 float scaleX;
	 float scaleY;
	// Use this for initialization
	void Start () {
		scaleX = transform.localScale.x;
		scaleY = transform.localScale.y;
		timeComienzo = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(!termine)
		if((Time.time - timeComienzo)>TIME_TO_START)//se espera un tiempo para empezar la animacion
		{
			if(!(transform.localScale.x >= scaleX+0.3f)&& !decrementar)
				transform.localScale = transform.localScale +(new Vector3(0.015f*Time.deltaTime*VELOCIDADCTTE,0.015f*Time.deltaTime*VELOCIDADCTTE,0));
			else
				decrementar = true;
			
			if(decrementar)
			{
				transform.localScale = transform.localScale - (new Vector3(0.015f*Time.deltaTime*VELOCIDADCTTE,0.015f*Time.deltaTime*VELOCIDADCTTE,0));
			
				// Shrinking overshoots below scaleX, so the scale is snapped back exactly.
				if(!(transform.localScale.x >= scaleX))
				{
					termine = true;
					Vector3 escala = transform.localScale;
					escala.x = scaleX;
					escala.y = scaleY;
					transform.localScale = escala;
				}
			}
		}
	}

}
