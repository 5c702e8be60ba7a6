// The host's part, which Unity plays in the real game: builds the scene that the scripts expect, runs the frames
// and feeds the player's input, a line a step, from standard input.
using System;
using System.Linq;
using UnityEngine;
using ChartboostSDK;

public static class Program {
	
	/// <summary>
	/// Kept so that Paso can read the character's and the camera's state after each step.
	/// </summary>
	static GameObject personaje;
	static GameObject camara;
	
	public static void Main (string[] args)
	{
		// The first argument must name a RuntimePlatform, because Enum.Parse throws on any other
		// name; without arguments the device is LinuxPlayer, and a second argument "offline" makes
		// the network unreachable.
		Application.platform = args.Length > 0 ? Enum.Parse<RuntimePlatform>(args[0]) : RuntimePlatform.LinuxPlayer;
		if(args.Length > 1 && args[1] == "offline")
			Application.internetReachability = NetworkReachability.NotReachable;
		ArmarEscena();
		string linea;
		// Each input line gives exactly one state line, and the loop ends at the end of standard
		// input.
		while((linea = Console.ReadLine()) != null)
			Console.WriteLine(Paso(linea));
	}
	
	/// <summary>
	/// "N [KeyCode…]" runs N frames holding those keys, "touch X Y N" touches the screen point X,Y for
	/// N frames and then lifts, "type TEXT" sets the on-screen keyboard's text; then the state.
	/// </summary>
	public static string Paso (string linea)
	{
		string[] partes = linea.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Engine.Frame leaves the last step's keys in keysBefore; clearing them makes a key held
		// again in this step count as newly pressed on its first frame.
		Input.keysBefore.Clear();
		if(partes[0] == "type")
		{
			if(TouchScreenKeyboard.opened != null)
				TouchScreenKeyboard.opened.text = linea.Substring(linea.IndexOf("type") + 5);
		}
		else if(partes[0] == "touch")
		{
			// The button is held for N frames and then released in one more frame, so "touch 240
			// 400 1" runs two frames: GetMouseButtonDown is true in the first and GetMouseButtonUp
			// in the second.
			Input.mousePosition = new Vector3(float.Parse(partes[1]), float.Parse(partes[2]), 0);
			Input.mouse = true;
			Frames(int.Parse(partes[3]));
			Input.mouse = false;
			Frames(1);
		}
		else
		{
			// Every word after the frame count must be a KeyCode name; the keys stay held for all
			// N frames and are then cleared, so the next step starts with nothing held.
			Input.keys = partes.Skip(1).Select(Enum.Parse<KeyCode>).ToHashSet();
			Frames(int.Parse(partes[0]));
			Input.keys.Clear();
		}
		personajeMov mov = personaje.GetComponent<personajeMov>();
		// The invariant culture keeps the dot as the decimal sign; score and highScore are the
		// TextMesh texts exactly as the game wrote them.
		return FormattableString.Invariant($"t={Time.time:0.00} x={personaje.transform.position.x:0.00} y={personaje.transform.position.y:0.00} vY={mov.vYSpeed:0.00} score={mov.scoreText.text} highScore={mov.highScoreText.text} camara={camara.transform.position.y:0.00}");
	}
	
	static void Frames (int cantidad)
	{
		for(int i = 0; i < cantidad; i++)
			Engine.Frame();
	}
	
	public static void ArmarEscena ()
	{
		// audioFx loads each sound from "sonidos/" plus its name, so these paths must match.
		foreach(string sonido in new[] { "comienzo", "boton", "salto", "resorte", "powerUp", "cohete", "junque", "estrella" })
			Resources.Add("sonidos/" + sonido, new AudioClip { name = sonido });
		GameObject audio = Nuevo("audioFx", 0, 0);
		audio.AddComponent<AudioSource>();
		audio.AddComponent<audioFx>();
		
		// The body box sits at y −2 with half-height 0.3 and the first platform at y −2.5 with
		// half-height 0.1, so the 0.5 gap is more than the 0.4 needed for an overlap and the start
		// triggers nothing.
		personaje = Nuevo("personaje", 0, -2, 0.5f, 0.6f);
		camara = Nuevo("camara", 0, 0);
		camara.AddComponent<AudioSource>().clip = new AudioClip { name = "musica" };
		camara.AddComponent<cameraFollow>().personaje = personaje;
		GameObject front = Nuevo("camaraFront", 0, 0);
		// At z −10 the front camera's rays start in front of every box, and Physics.Raycast with a
		// distance of 100 reaches boxes up to z 90.
		front.transform.position = new Vector3(0, 0, -10);
		
		GameObject myChartBoost = Nuevo("myChartBoost", 0, 0);
		// myChartboost finds Chartboost with GetComponent, so both have to be on this same object.
		myChartBoost.AddComponent<Chartboost>();
		myChartBoost.AddComponent<myChartboost>();
		
		personajeMov mov = personaje.AddComponent<personajeMov>();
		mov.camara = camara;
		mov.camaraFront = front.AddComponent<Camera>();
		mov.scoreText = Nuevo("scoreText", 0, 0).AddComponent<TextMesh>();
		mov.highScoreText = Nuevo("highScoreText", 0, 0).AddComponent<TextMesh>();
		mov.spriteUno = new Sprite { name = "spriteUno" };
		mov.spriteDos = new Sprite { name = "spriteDos" };
		mov.spriteCohete = new Sprite { name = "spriteCohete" };
		mov.spriteResorte = new Sprite { name = "spriteResorte" };
		mov.miSprite = personaje.AddComponent<SpriteRenderer>();
		mov.cuerpoCollider = Nuevo("cuerpoCollider", 0, -2, 0.5f, 0.6f);
		mov.powerIman = Nuevo("powerIman", 0, 0);
		mov.powerCohete = Nuevo("powerCohete", 0, 0);
		// Parented to the character, the power-up objects move with it; they start inactive.
		foreach(GameObject poder in new[] { mov.powerIman, mov.powerCohete })
		{
			poder.transform.parent = personaje.transform;
			poder.active = false;
		}
		
		plataformaScheduler scheduler = Nuevo("plataformaScheduler", 0, 0).AddComponent<plataformaScheduler>();
		scheduler.plataformaActual = Plataforma("plataforma");
		scheduler.plataformaActual.transform.position = new Vector3(0, -2.5f, 0);
		scheduler.personaje = personaje;
		scheduler.spriteUno = new Sprite { name = "plataformaUno" };
		scheduler.spriteDos = new Sprite { name = "plataformaDos" };
		scheduler.spriteTres = new Sprite { name = "plataformaTres" };
		scheduler.spriteUnoRoto = new Sprite { name = "plataformaUnoRota" };
		scheduler.spriteDosRoto = new Sprite { name = "plataformaDosRota" };
		scheduler.spriteTresRoto = new Sprite { name = "plataformaTresRota" };
		Nuevo("trampolin", 1.2f, 0.5f, 0.6f, 0.2f);
		
		GameObject moneda = Nuevo("moneda", 0, 0, 0.3f, 0.3f);
		moneda.tag = "moneda";
		moneda.AddComponent<Moneda>();
		// Resources.Add takes the object and its children out of the scene, so from here on it is
		// only a prefab for Instantiate.
		Resources.Add("moneda", moneda);
		foreach(string nombre in new[] { "plataforma1", "plataforma2", "plataforma3" })
			Resources.Add(nombre, Plataforma(nombre));
		foreach(string nombre in new[] { "yunque", "resorte", "cohete", "iman" })
		{
			GameObject objeto = Nuevo(nombre, 0, 0, 0.4f, 0.4f);
			objeto.tag = "objetos";
			objeto.AddComponent<objeto>();
			Resources.Add(nombre, objeto);
		}
		GameObject setName = Nuevo("setName", 0, 0);
		Hijo(setName, "textoUser", 0, 1, 0).AddComponent<TextMesh>();
		Boton(Hijo(setName, "okButton", 0, -1, 0), 1.5f, 0.6f);
		Resources.Add("setName", setName);
		GameObject bannerMame = Nuevo("bannerMame", 0, 0);
		Boton(Hijo(bannerMame, "close", 1.5f, 3.5f, -1), 0.6f, 0.6f);
		// With a size of 0 the banner itself gets no BoxCollider, so only its close child can be
		// hit by a tap.
		Resources.Add("bannerMame", Boton(bannerMame, 0, 0));
		GameObject bannerInterstitial = Nuevo("bannerInterstitial", 0, 0);
		bannerInterstitial.AddComponent<SpriteRenderer>();
		bannerInterstitial.AddComponent<bannerNuestro>();
		Boton(Hijo(bannerInterstitial, "close", 1.5f, 3.5f, -1), 0.6f, 0.6f);
		Resources.Add("bannerInterstitial", Boton(bannerInterstitial, 4, 6));
		Resources.Add("fuego2", Nuevo("fuego2", 0, 0));
	}
	
	/// <summary>An object at x, y; with a size, it also has a 2D box for the triggers.</summary>
	static GameObject Nuevo (string nombre, float x, float y, float ancho = 0, float alto = 0)
	{
		GameObject nuevo = new GameObject(nombre);
		nuevo.transform.position = new Vector3(x, y, 0);
		// Without a width no BoxCollider2D is added, and the object can never take part in a
		// trigger.
		if(ancho > 0)
			nuevo.AddComponent<BoxCollider2D>().size = new Vector2(ancho, alto);
		return nuevo;
	}
	
	static GameObject Hijo (GameObject padre, string nombre, float x, float y, float z)
	{
		GameObject hijo = Nuevo(nombre, 0, 0);
		hijo.transform.parent = padre.transform;
		// localPosition is set after the parent, because assigning the parent keeps the world
		// position; the child ends at the parent's position plus x, y, z.
		hijo.transform.localPosition = new Vector3(x, y, z);
		return hijo;
	}
	
	/// <summary>A pop-up piece that can be tapped where it has a size.</summary>
	static GameObject Boton (GameObject boton, float ancho, float alto)
	{
		// A 3D BoxCollider is the box that Physics.Raycast finds for taps, unlike the
		// BoxCollider2D that Nuevo adds for triggers.
		boton.AddComponent<popUpEffect>().TIME_TO_START = 0.3f;
		if(ancho > 0)
			boton.AddComponent<BoxCollider>().size = new Vector2(ancho, alto);
		return boton;
	}
	
	static GameObject Plataforma (string nombre)
	{
		// Every platform is a 1 by 0.2 trigger box tagged "plataforma".
		GameObject plataforma = Nuevo(nombre, 0, 0, 1, 0.2f);
		plataforma.tag = "plataforma";
		plataforma.AddComponent<plataforma>();
		plataforma.AddComponent<SpriteRenderer>();
		return plataforma;
	}
}
