/*
 * Builds an endless column of platforms above the character from pools of coins and three platform
 * kinds that are filled at Start. Every 0.1 s, while the latest platform is less than 10 units
 * above the character, Update places the next one relative to it and scatters coins. Time since
 * Start unlocks broken, moving and anvil variants, and agregarTipoScript rolls for them and for
 * springs, rockets and magnets on the new platform. Item spawning pauses after
 * eliminarResortesYPowerUps and resumes in Update once TIME_OBJETOS seconds pass.
 */
using UnityEngine;

public class plataformaScheduler : MonoBehaviour {
	
	float timer = 0;

	//coordenadas iniciales de la siguiente plataforma
	float posX = 0;
	float posY =0;
	
	/// <summary>
	/// Serves as both the reference for the next spawn and the platform just placed;
	/// instanciarPlataforma overwrites it, so the coin calls that follow in Update use the new
	/// platform.
	/// </summary>
	public GameObject plataformaActual;//plataforma en la cual esta el personaje
	public GameObject personaje;
	
	//monedas
	int indiceMoneda = 0;//indice de la ultima moneda usada del grupo de monedas
	GameObject[] monedas;
	int CANT_MONEDA = 50;
	
	// caracteristicas del juego
	float timerJuego = 0;
	int CANT_PLAT=30;
	/// <summary>
	/// Pool indices are incremented before use, so slot 1 is used first and slot 0 last in each
	/// cycle of 30.
	/// </summary>
	int indice1= 0;
	int indice2 = 0;
	int indice3 = 0;
	GameObject[] plataforma1;
	GameObject[] plataforma2;
	GameObject[] plataforma3;
	public Sprite spriteUno;
	public Sprite spriteDos;
	public Sprite spriteTres;
	public Sprite spriteUnoRoto;
	public Sprite spriteDosRoto;
	public Sprite spriteTresRoto;
	
	bool platRotas = false;
	bool platMovible = false;
	bool platYunque = false;
	
	bool creacionDeObjetos = false;//indica si se puede crear un resorte o no nuevamente
	float timerObjetos = 0;
	/// <summary>
	/// Starts at 0, so item creation is allowed from the first Update.
	/// </summary>
	float TIME_OBJETOS=0;
	// Use this for initialization
	void Start () {
		timerJuego = Time.time;
		monedas = new GameObject[CANT_MONEDA];
		plataforma1 = new GameObject[CANT_PLAT];
		plataforma2 = new GameObject[CANT_PLAT];
		plataforma3 = new GameObject[CANT_PLAT];
		int x = 0;
		
		for( x = 0;x<CANT_MONEDA;x++)
		{
			monedas[x] = Instantiate(Resources.Load("moneda"))as GameObject;
			monedas[x].active = false;
		}
		for( x = 0;x<CANT_PLAT;x++)
		{
			plataforma1[x] = Instantiate(Resources.Load("plataforma1"))as GameObject;
			plataforma1[x].active = false;
			plataforma2[x] = Instantiate(Resources.Load("plataforma2"))as GameObject;
			plataforma2[x].active = false;
			plataforma3[x] = Instantiate(Resources.Load("plataforma3"))as GameObject;
			plataforma3[x].active = false;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
		if(Time.time -timer >0.1f)
		{
			// Platforms keep coming until the newest sits 10 units above the character; the timer
			// is reset only when one is placed.
			if((plataformaActual.transform.position.y )< personaje.transform.position.y+10)
			{
				timer = Time.time;
				float a = plataformaActual.transform.position.x - 1.85f;
				float b = plataformaActual.transform.position.x + 1.85f;
				// Example: current x 1.0 gives a = -0.85 and b = 2.85, clamped to 1.5, so the next
				// x falls in [-0.85, 1.5).
				if(a<-1.5f)a =-1.5f;
				if(b>1.5f)b= 1.5f;
				int indice = Random.Range(0,3);
				posX = Random.Range(a,b);
				posY =Random.Range(plataformaActual.transform.position.y,plataformaActual.transform.position.y+1.3f);// se toma la posicion de la plataforma en que estoy y se le suma hasta 1.3
				
				instanciarPlataforma(indice,posX,posY);
				// Integer Random.Range excludes the upper bound, so each call yields one coin.
				int cantMonedas = Random.Range(1,2);
				crearMonedas(cantMonedas);
				cantMonedas = Random.Range(1,2);
				crearMonedasSobrePlat(cantMonedas);
			}
		}
		// Thresholds count from Start; once set, these flags stay true.
		if(Time.time - timerJuego >15)
			platRotas =true;
			
		if(Time.time - timerJuego >30)
			platMovible =true;
			
		if(Time.time - timerJuego >45)
			platYunque =true;
			
		if(!creacionDeObjetos && (Time.time -timerObjetos >TIME_OBJETOS))
		{	
			creacionDeObjetos = true;
		}
		
	}
	/// <summary>
	/// Destroys every object tagged "objetos" regardless of tipoObjeto, which only sets the pause:
	/// 2 s for "resorte", 3 s for "cohete"; any other string keeps the previous delay.
	/// </summary>
	public void eliminarResortesYPowerUps(string tipoObjeto)// tipo objeto es "resorte" "cohete" "iman"
	{
		GameObject[] objetos = GameObject.FindGameObjectsWithTag("objetos");
		foreach(GameObject unObjeto in objetos)
		{
				Destroy(unObjeto);
		}
		creacionDeObjetos =false;
		timerObjetos = Time.time;
		if(tipoObjeto =="resorte")TIME_OBJETOS = 2;
		if(tipoObjeto == "cohete")TIME_OBJETOS = 3;
		
	}
	
	/// <summary>
	/// A tipoPlat outside 0 to 2 leaves plataformaActual unchanged and moves that same platform.
	/// </summary>
	public void instanciarPlataforma(int tipoPlat,float posX,float posY)
	{
		if(tipoPlat == 0)// se busca la plataforma en el grupo de plataformas segun el tipo
		{
			indice1 = (indice1+1) % CANT_PLAT;
			plataformaActual = plataforma1[indice1];	
		}	
		else if (tipoPlat == 1)
		{
			indice2 = (indice2+1) % CANT_PLAT;
			plataformaActual = plataforma2[indice2];
		}
		else if (tipoPlat == 2) 
		{	
			indice3 = (indice3+1) % CANT_PLAT;
			plataformaActual = plataforma3[indice3];
		}
		Vector3 posPlat = plataformaActual.transform.position;
		posPlat.x = posX;
		posPlat.y = posY;
		plataformaActual.transform.position = posPlat;
		plataformaActual.active = true;
		// Pooled platforms may have been broken or moving in an earlier use, so both flags are
		// cleared before new ones are rolled.
		plataformaActual.GetComponent<plataforma>().esRota = false;
		plataformaActual.GetComponent<plataforma>().esMobible = false;		
			
			
		// Picks the sprite from the object name, which also restores an unbroken sprite after
		// reuse.
		if(plataformaActual.name.Contains("1"))//se cambio de sprite para que no sea tonda
			plataformaActual.GetComponent<SpriteRenderer>().sprite = spriteUno;
		else if(plataformaActual.name.Contains("2"))
			plataformaActual.GetComponent<SpriteRenderer>().sprite = spriteDos;
		else
			plataformaActual.GetComponent<SpriteRenderer>().sprite = spriteTres;
		
		agregarTipoScript();
	}
	public void agregarTipoScript()//aplica script a la plataforma para ver si se rompe, si es movible, etc
	{
		// Each roll is independent: broken 1 in 3, moving 1 in 10, anvil, spring 1 in 15, rocket
		// and magnet 1 in 35, so one platform can get several.
		int numRand = 0;
		if(platRotas)
		{
			numRand =Random.Range(0,3);
			if(numRand == 0)
			{
				if(plataformaActual.name.Contains("1"))//se cambio de sprite para que no sea tonda
					plataformaActual.GetComponent<SpriteRenderer>().sprite = spriteUnoRoto;
				else if(plataformaActual.name.Contains("2"))
					plataformaActual.GetComponent<SpriteRenderer>().sprite = spriteDosRoto;
				else
					plataformaActual.GetComponent<SpriteRenderer>().sprite = spriteTresRoto;
				plataformaActual.GetComponent<plataforma>().esRota = true;
			}
		}
		if(platMovible)
		{
			numRand = Random.Range(0,10);
			if(numRand==0)
				plataformaActual.GetComponent<plataforma>().setMobible();
		}
		
		if(platYunque)
		{
			numRand = Random.Range(0,15);
			if(numRand==0 && creacionDeObjetos)
			{
				// Anvils and items are new instances rather than pooled, placed above the platform
				// at 0.3, 0.2 or 0.5 depending on type.
				GameObject yunqueActual = Instantiate(Resources.Load("yunque"))as GameObject;
				Vector3 posYunque = yunqueActual.transform.position;
				posYunque.x =  plataformaActual.transform.position.x;
				posYunque.y = plataformaActual.transform.position.y+0.3f;
				yunqueActual.transform.position = posYunque;
			}
		}
		
		//CREACION DE OBJETOS
		numRand = Random.Range(0,15);
		if(numRand ==0 && creacionDeObjetos)
		{
			GameObject resorteActual = Instantiate(Resources.Load("resorte"))as GameObject;
			Vector3 posResorte = resorteActual.transform.position;
			posResorte.x =  plataformaActual.transform.position.x;
			posResorte.y = plataformaActual.transform.position.y+0.2f;
			resorteActual.transform.position = posResorte;
		}
		numRand = Random.Range(0,35);
		if(numRand ==0 && creacionDeObjetos)
		{
			GameObject coheteActual = Instantiate(Resources.Load("cohete"))as GameObject;
			Vector3 posCohete = coheteActual.transform.position;
			posCohete.x =  plataformaActual.transform.position.x;
			posCohete.y = plataformaActual.transform.position.y+0.5f;
			coheteActual.transform.position = posCohete;
		}
		numRand = Random.Range(0,35);
		if(numRand ==0 && creacionDeObjetos)
		{
			GameObject imanActual = Instantiate(Resources.Load("iman"))as GameObject;
			Vector3 posIman = imanActual.transform.position;
			posIman.x =  plataformaActual.transform.position.x;
			posIman.y = plataformaActual.transform.position.y+0.5f;
			imanActual.transform.position = posIman;
		}
	}
	/// <summary>
	/// Places reused coins anywhere across x -1.7 to 1.7 and up to 1.3 above the current platform.
	/// </summary>
	public void crearMonedas(int cant)
	{
		GameObject monedaAux=null;
		
		for(int i = 0;i<cant;i++)
		{	
			indiceMoneda= (indiceMoneda+1) % CANT_MONEDA;
			monedaAux = monedas[indiceMoneda];
			monedaAux.active = true;
			float a =Random.Range(-1.7f,1.7f);
			Vector3 posMoneda = monedaAux.transform.position;
			posMoneda.x = a;
			monedaAux.transform.position = posMoneda;
			float b =Random.Range(plataformaActual.transform.position.y,plataformaActual.transform.position.y+1.3f);
			posMoneda = monedaAux.transform.position;
			posMoneda.y = b;
			monedaAux.transform.position = posMoneda;
		}
	}
	/// <summary>
	/// Keeps coins within 0.3 of the platform's x and between 0.3 and 1 above it.
	/// </summary>
	public void crearMonedasSobrePlat(int cant)
	{
		GameObject monedaAux=null;
		
		for(int i = 0;i<cant;i++)
		{	
			indiceMoneda= (indiceMoneda+1) % CANT_MONEDA;
			monedaAux = monedas[indiceMoneda];
			monedaAux.active = true;
			float a=Random.Range(plataformaActual.transform.position.x-0.3f,plataformaActual.transform.position.x+0.3f);
			Vector3 posMoneda = monedaAux.transform.position;
			posMoneda.x = a;
			monedaAux.transform.position = posMoneda;
			float b =Random.Range(plataformaActual.transform.position.y+0.3f,plataformaActual.transform.position.y+1);
			posMoneda = monedaAux.transform.position;
			posMoneda.y = b;
			monedaAux.transform.position = posMoneda;
		}
	}
	
}
