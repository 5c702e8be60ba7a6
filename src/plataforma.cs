/*
 * Slides the platform back and forth along x while esMobible is set, reversing once it passes
 * DELTA_X beyond its starting x in either direction.
 */
using UnityEngine;

public class plataforma : MonoBehaviour {

	public bool esRota = false;
	public bool esMobible = false;
	int direction = 0;
	float CTTE_VEL = 1.0f;
	float DELTA_X = 0;
	float posIni = 0 ;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(esMobible){if(direction == 0){if(transform.position.x <= posIni + DELTA_X)
						{Vector3 pos = transform.position; pos.x += Time.deltaTime*CTTE_VEL; transform.position = pos;}
						else
						{direction =1;}
				}
				else
				{
					if(transform.position.x >= posIni - DELTA_X)
					{Vector3 pos = transform.position; pos.x-=Time.deltaTime*CTTE_VEL; transform.position = pos;}
					else{direction =0;}
				}
		}
	}
	public void setMobible ()
	{
		// Takes the current x as the centre of the swing, so this must be called after the
		// platform is placed; Random.Range(0,2) yields direction 0 or 1.
		posIni =transform.position.x ;
		esMobible = true;
		direction = Random.Range(0,2);
		DELTA_X = Random.Range(0.2f,1.0f);
		CTTE_VEL = Random.Range(0.5f,1.5f);
	}
}
