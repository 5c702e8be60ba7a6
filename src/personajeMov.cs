/*
 * Runs a character that jumps upward. Each frame, Update applies gravity and turns arrow keys or
 * screen-half presses into a horizontal speed. It then moves the transform, keeps cuerpoCollider
 * on it, and ends the run once the character falls 2.7 units below camara. Start either shows a
 * name-entry prefab, whose text is saved when okButton is hit in detectarBoton, or goes straight
 * to setearComienzo; nothing moves until comenzar is set there. Trigger contacts and the public
 * calls (tomoResorte, powerUp, pegaJunque, incrementarScore) change vYSpeed, the power-up timers
 * and the score. The first fall of a scene pauses and waits for continuar, and later falls go to
 * terminarJuego, which stores the high score and on every third finished run loads a banner
 * instead of the ranking scene.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class personajeMov : MonoBehaviour
{
    /// <summary>
    /// GRAVITY is subtracted from vYSpeed once per frame, not per second, while the position step
    /// below is scaled by Time.deltaTime.
    /// </summary>
    private float GRAVITY = 0.25f;
    /// <summary>
    /// SALTOY is the base upward speed given on each platform contact; the other boosts add to it:
    /// +7 for a spring (15), +10 for a trampolin (18) and +11 on continuar (19).
    /// </summary>
    public float SALTOY = 8;
    private float JUMP_SPEED = 1.25f;
    /// <summary>
    /// Each frame a direction is held, vXSpeed moves by VXSPEED * CTTE_VEL = 0.1 while under
    /// LIMIT_VELX, so it takes about 20 frames to go from 0 to 2.
    /// </summary>
    private float LIMIT_VELX = 2;
    private float CTTE_VEL = 2;
    private float VXSPEED = 0.05f;

    /// <summary>
    /// IZQUIERDA and DERECHA serve both as facing direction and as tipoInput values; NADA is never
    /// assigned, so it stays 0 and means no press.
    /// </summary>
    private int IZQUIERDA = 1;
    private int DERECHA = 2;

    public float vYSpeed;
    private float vXSpeed;
    /// <summary>
    /// timerSpeed holds the time a direction was last applied; braking starts only 0.2 s after it.
    /// </summary>
    private float timerSpeed;
    /// <summary>
    /// direction starts as DERECHA, and every change of direction negates localScale.x, so the
    /// scale sign follows it.
    /// </summary>
    private int direction = 2;

    public GameObject camara;
    private RaycastHit hit ;
    private Ray ray;
    private int score;
    public TextMesh scoreText;
    private int highScore;
    /// <summary>
    /// Once the score passes the stored high score this becomes true, and from then on the score is
    /// written to highScoreText.
    /// </summary>
    private bool hayHighScore;
    public TextMesh  highScoreText ;
    public Sprite spriteUno;
    public Sprite spriteDos;
    public Sprite spriteCohete;
    public Sprite spriteResorte;
    
    public SpriteRenderer miSprite;
    private bool comenzar;
    public GameObject cuerpoCollider;   
    public GameObject powerIman;
    public GameObject powerCohete;
    private float timerIman;
    private float timerPowerUp;
    /// <summary>
    /// While true, Update runs only the name entry and skips all movement.
    /// </summary>
    private bool deboPonerNombre = false;

    private string text = string.Empty;
    private TextMesh textoMesh;
    private TouchScreenKeyboard  keyboard ;
    private GameObject okButton;
    private audioFx audioFxJS;
    private GameObject fuego;

    private int tipoInput;
    private int NADA;

    public Camera camaraFront;
    /// <summary>
    /// espera is true while waiting for continuar; it stops position changes but gravity still
    /// keeps lowering vYSpeed.
    /// </summary>
    private bool espera;
    /// <summary>
    /// unaVez lets gameOver fire once per fall; continuar sets it back.
    /// </summary>
    private bool unaVez = true;
    
    
    private string URL_STRING_HTML = "http://ads.example/adsInterstitial/adInterstitialBaron.html";
    private string URL_BANNER_HTML = "http://ads.example/adsInterstitial/bannerInterstitalBaron.png";
    
    private string stringURL;
    private float timerBanner;
    /// <summary>
    /// cargoUrl and timerBanner let cargaDeBanner poll for hayUrlNuestra's result with a time
    /// limit.
    /// </summary>
    private bool cargoUrl;

    /// <summary>
    /// cant counts finished runs and is kept across sessions in PlayerPrefs.
    /// </summary>
    private int cant;

    // Use this for initialization
    public virtual void  Start()
    {
        // GetInt returns 0 when the key is missing, so highScore is 0 on a first run.
        highScore = PlayerPrefs.GetInt("highScore");
        audioFxJS = GameObject.Find("audioFx").GetComponent("audioFx") as audioFx;
        
		// With no saved name, the setName prefab is shown and the game start waits for okButton.
		if ( PlayerPrefs.HasKey("miNombre")==false){
		Object.Instantiate( Resources.Load( "setName" ) ) ;
			
			// These lookups find objects by name inside the prefab just instantiated, so they must
			// run after Instantiate.
			textoMesh= GameObject.Find("textoUser").GetComponent("TextMesh") as TextMesh;
			okButton= GameObject.Find("okButton");
			// okButton stays hidden until nombreMethod sees non-empty text.
			okButton.active = false ;
			
			deboPonerNombre = true;	
			
			keyboard = TouchScreenKeyboard.Open(text, TouchScreenKeyboardType.Default);
			
		}else {
			StartCoroutine( setearComienzo() );
		}				
		
		// miroVideo is reset at each scene start, so each run gets one pause before really ending.
		PlayerPrefs.SetInt("miroVideo",0);
		
    }
	
	/// <summary>
	/// Plays the start sound, waits 1.5 s, then launches the character at SALTOY and sets comenzar,
	/// which Update needs before it moves anything.
	/// </summary>
	public virtual IEnumerator setearComienzo (  ) {
		StartCoroutine( audioFxJS.PlayMusic("comienzo") );
		yield return new WaitForSeconds( 1.5f );
		miSprite.sprite = spriteDos;
		miSprite.sprite = spriteUno;
		vYSpeed = SALTOY;
		comenzar = true;
		// The camera's music plays only when the sound preference is exactly 1.
		if ( PlayerPrefs.GetInt("sound")==1 ) {
			camara.GetComponent<AudioSource>().Play();
		}
	}
	
    // Update is called once per frame
    public virtual void Update()
    {	

		// On Android the Escape key (the back button) returns to the main scene.
		if ( Application.platform==RuntimePlatform.Android && Input.GetKeyDown( KeyCode.Escape ) ) {
			Application.LoadLevel("main") ;
		}
        // Button detection runs before the name check, so okButton can be hit during name entry.
        detectarBoton();
        if (deboPonerNombre == true)
        {
            nombreMethod();
        }
        else
        {
            if (comenzar == true)
            {
                // While the rocket is active gravity is off, so vYSpeed keeps the value powerUp
                // set and the rise is steady.
                if (powerCohete.active == false)
                    vYSpeed -= GRAVITY;
                if ((Input.GetKey(KeyCode.RightArrow) == true) || (tipoInput == DERECHA))
                {
                    // Input only accelerates while inside x < 1.5; beyond that the press is
                    // ignored.
                    if (transform.position.x < 1.5F)
                    {
                        timerSpeed = Time.time;
                        if (direction == IZQUIERDA)
                        {
                            direction = DERECHA;
                            float x = transform.localScale.x * -1;
                            Vector3 escalaX = transform.localScale;
							escalaX.x = x;
							transform.localScale = escalaX;
                            
                        }
                        // Turning zeroes speed in the old direction first, so the turn takes
                        // effect at once.
                        if (vXSpeed < 0)
                            vXSpeed = 0;
                        if (vXSpeed < LIMIT_VELX)
                            vXSpeed += VXSPEED * CTTE_VEL;
                    }
                }
                else
                    if ((Input.GetKey(KeyCode.LeftArrow) == true) || (tipoInput == IZQUIERDA))
                    {
                        if (transform.position.x > -1.5F)
                        {
                            timerSpeed = Time.time;
                            if (direction == DERECHA)
                            {
                                direction = IZQUIERDA;
                                float x = transform.localScale.x * -1;
								Vector3 escalaX = transform.localScale;
								escalaX.x = x;
								transform.localScale = escalaX;
                            }
                            if (vXSpeed > 0)
                                vXSpeed = 0;
                            if (vXSpeed > -LIMIT_VELX)
                                vXSpeed -= VXSPEED * CTTE_VEL;
                        }
                    }
                    else
                    {
                        // With no input for 0.2 s, speed drops by 0.3 per frame but only while
                        // above 0.3; for example 2.0 goes 1.7, 1.4, 1.1, 0.8, 0.5, 0.2 and then
                        // keeps drifting at 0.2.
                        if (Time.time - timerSpeed > 0.2F)
                        {
                            if (direction == IZQUIERDA)
                            {
                                if (vXSpeed < -(VXSPEED * CTTE_VEL * 3))
                                    vXSpeed += (VXSPEED * CTTE_VEL * 3);
                            }
                            else
                                if (direction == DERECHA)
                                    if (vXSpeed > (VXSPEED * CTTE_VEL * 3))
                                    vXSpeed -= (VXSPEED * CTTE_VEL * 3);

                        }
                    }

                // Past ±1.7 while facing outward, horizontal speed is negated; direction and
                // sprite facing are left as they are.
                if (transform.position.x < -1.7f && direction == IZQUIERDA)
                    vXSpeed *= -1;
                else
                    if (transform.position.x > 1.7f && direction == DERECHA)
                        vXSpeed *= -1;

                if (espera == false)
                {
                    // Y and X are written in two steps, each from the current position.
                    float newY = transform.position.y + vYSpeed * Time.deltaTime;
                    Vector3 posY = transform.position;
                    posY.y = newY;
                    transform.position = posY;
                    float newX = transform.position.x + vXSpeed * Time.deltaTime;
                    Vector3 posX = transform.position;
                    posX.x = newX;
                    transform.position = posX;
                }
                // cuerpoCollider is a separate object and is moved onto the character each frame,
                // even while espera holds the character still.
                float colliderX = transform.position.x;
                Vector3 colliderPosX = this.cuerpoCollider.transform.position;
                colliderPosX.x = colliderX;
                this.cuerpoCollider.transform.position = colliderPosX;
                float colliderY = transform.position.y;
                Vector3 colliderPosY = this.cuerpoCollider.transform.position;
                colliderPosY.y = colliderY;
                this.cuerpoCollider.transform.position = colliderPosY;

                // The run ends when the character drops 2.7 units below the camera's y.
                if (transform.position.y < (camara.transform.position.y - 2.7f) && unaVez == true)
                {
                    gameOver();
                    unaVez = false;
                }

                // The magnet scans for coins every 0.4 s and switches off 3 s after timerPowerUp.
                if (powerIman.active == true)
                {
                    if (Time.time - timerIman > 0.4F)
                    {

                        timerIman = Time.time;
                        buscarMonedasEnRadio();

                    }
                    if (Time.time - timerPowerUp > 3)
                        powerIman.active = false;
                }
                else
                {
                    // After 3 s the rocket ends: the sprite goes back, the camera's esComun is set
                    // back to true and the flame is destroyed.
                    if (powerCohete.active == true)
                    {
                        if (Time.time - timerPowerUp > 3)
                        {
                            powerCohete.active = false;
                            miSprite.sprite = spriteDos;
                            camara.GetComponent<cameraFollow>().esComun = true;
                            Destroy(fuego);
                        }
                    }
                }
            }

        }
    }

    public virtual void  onHome()
    {
        Application.LoadLevel("main");
    }
	

	
	public virtual void nombreMethod ()
	{
		// The button state uses the text from the previous frame, because the text is updated
		// after this check.
		if ( textoMesh.text.Length > 0 ) {
			okButton.active = true ;
		}else {
			okButton.active = false ;
		}
		
		
		// The on-screen keyboard can be null on platforms without one, in which case the name is
		// typed from the keys.
		if ( keyboard != null ){
			text = keyboard.text;
			textoMesh.text = text;
		}else {
			lectorFlash();
		}
	}
	
	public virtual void detectarBoton (  )
	{
		// Casts a 3D physics ray up to 100 units from camaraFront, so only 3D colliders count as
		// buttons.
		if ( Input.GetMouseButtonDown( 0 ) ) {
			ray = camaraFront.ScreenPointToRay( Input.mousePosition );
			if ( Physics.Raycast( ray, out hit, 100 ) ) {
				if ( hit.transform.gameObject != null ) {
					// okButton ends name entry, starts the game, saves the name, removes the
					// prefab by its clone name and grows the button by 0.1 on x and y.
					if ( hit.transform.gameObject.name.Contains( "okButton" ) ) {
						deboPonerNombre = false;
						StartCoroutine( setearComienzo() );
						PlayerPrefs.SetString("miNombre",textoMesh.text);
						Destroy( GameObject.Find( "setName(Clone)" ) );
						StartCoroutine( audioFxJS.PlayMusic("boton") );
						float x = hit.transform.localScale.x + 0.1f;
						Vector3 escalaX = hit.transform.localScale;
						escalaX.x = x;
						hit.transform.localScale = escalaX;
						float y = hit.transform.localScale.y + 0.1f;
						Vector3 escalaY = hit.transform.localScale;
						escalaY.y = y;
						hit.transform.localScale = escalaY;
					}else {
						if ( hit.transform.gameObject.name.Contains( "close" ) ) {
							onHome();
							StartCoroutine( audioFxJS.PlayMusic("boton") );
							float x = hit.transform.localScale.x + 0.1f;
							Vector3 escalaX = hit.transform.localScale;
							escalaX.x = x;
							hit.transform.localScale = escalaX;
							float y = hit.transform.localScale.y + 0.1f;
							Vector3 escalaY = hit.transform.localScale;
							escalaY.y = y;
							hit.transform.localScale = escalaY;
						}
					}
				}
			}else {
				// A press that hits no collider steers by screen half; for example, on a 1080-wide
				// screen x = 400 gives IZQUIERDA.
				if ( Input.mousePosition.x < (Screen.width / 2) ) {
					tipoInput = IZQUIERDA;
				}else {
					tipoInput = DERECHA;
				}
				Debug.Log( (Input.mousePosition.x) + " tipoInput " + tipoInput );
			}
		}else {
			// Releasing the press clears tipoInput to NADA, which stops input-driven acceleration.
			if ( Input.GetMouseButtonUp( 0 ) ) {
				tipoInput = NADA;
			}
		}
	}
	
	public virtual void  lectorFlash(  )
	{
		
		// Deletion is checked apart from the letter chain below, so one frame can both delete and
		// add a character.
		if ((Input.GetKeyDown(KeyCode.Delete)|| Input.GetKeyDown(KeyCode.Backspace)) && textoMesh.text.Length > 0) {
			textoMesh.text =textoMesh.text.Substring(0,textoMesh.text.Length -1 );
		}
		
		// The else-if chain adds at most one character per frame, the first pressed key in chain
		// order, and only lowercase a–z and keypad digits.
		if (Input.GetKeyDown(KeyCode.Q)){
			agregarLetra("q");
		}else
			if (Input.GetKeyDown(KeyCode.W))
		{
			agregarLetra("w");
		}
		else
			if (Input.GetKeyDown(KeyCode.E))
		{
			agregarLetra("e");
		}
		else
			if (Input.GetKeyDown(KeyCode.R))
		{
			agregarLetra("r");
		}
		else
			if (Input.GetKeyDown(KeyCode.T))
		{
			agregarLetra("t");
		}
		else
			if (Input.GetKeyDown(KeyCode.Y))
		{
			agregarLetra("y");
		}
		else
			if (Input.GetKeyDown(KeyCode.U))
		{
			agregarLetra("u");
		}
		else
			if (Input.GetKeyDown(KeyCode.I))
		{
			agregarLetra("i");
		}
		else
			if (Input.GetKeyDown(KeyCode.O))
		{
			agregarLetra("o");
		}
		else
			if (Input.GetKeyDown(KeyCode.P))
		{
			agregarLetra("p");
		}
		else
			if (Input.GetKeyDown(KeyCode.A))
		{
			agregarLetra("a");
		}
		else
			if (Input.GetKeyDown(KeyCode.S))
		{
			agregarLetra("s");
		}
		else
			if (Input.GetKeyDown(KeyCode.D))
		{
			agregarLetra("d");
		}
		else
			if (Input.GetKeyDown(KeyCode.F))
		{
			agregarLetra("f");
		}
		else
			if (Input.GetKeyDown(KeyCode.G))
		{
			agregarLetra("g");
		}
		else
			if (Input.GetKeyDown(KeyCode.H))
		{
			agregarLetra("h");
		}
		else
			if (Input.GetKeyDown(KeyCode.J))
		{
			agregarLetra("j");
		}
		else
			if (Input.GetKeyDown(KeyCode.K))
		{
			agregarLetra("k");
		}
		else
			if (Input.GetKeyDown(KeyCode.L))
		{
			agregarLetra("l");
		}
		else
			if (Input.GetKeyDown(KeyCode.Z))
		{
			agregarLetra("z");
		}
		else
			if (Input.GetKeyDown(KeyCode.X))
		{
			agregarLetra("x");
		}
		else
			if (Input.GetKeyDown(KeyCode.C))
		{
			agregarLetra("c");
		}
		else
			if (Input.GetKeyDown(KeyCode.V))
		{
			agregarLetra("v");
		}
		else
			if (Input.GetKeyDown(KeyCode.B))
		{
			agregarLetra("b");
		}
		else
			if (Input.GetKeyDown(KeyCode.N))
		{
			agregarLetra("n");
		}
		else
			if (Input.GetKeyDown(KeyCode.M))
		{
			agregarLetra("m");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad0))
		{
			agregarLetra("0");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad1))
		{
			agregarLetra("1");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad2))
		{
			agregarLetra("2");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad3))
		{
			agregarLetra("3");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad4))
		{
			agregarLetra("4");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad5))
		{
			agregarLetra("5");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad6))
		{
			agregarLetra("6");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad7))
		{
			agregarLetra("7");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad8))
		{
			agregarLetra("8");
		}
		else
			if (Input.GetKeyDown(KeyCode.Keypad9))
		{
			agregarLetra("9");
		}
	} 
	
	public virtual void  agregarLetra( string letra  )
	{
		// The text has no length limit.
		textoMesh.text = textoMesh.text + letra;
	} 
	
	public virtual void  gameOver(  )
	{
		// The first fall requests a video from the component on the myChartBoost object and
		// freezes movement through espera; any later fall ends the game.
		if ( PlayerPrefs.GetInt( "miroVideo" )==0 ) {
			Debug.Log( "GAME OVER..LLAMANDO A VIDEO" );
			GameObject.Find("myChartBoost").GetComponent<myChartboost>().publicarVideo();
			PlayerPrefs.SetInt("miroVideo",1);
			espera = true;
		}else {
			Debug.Log( "TERMINAR JUEGO 390" );
			terminarJuego();
		}
	} 
	
	/// <summary>
	/// Puts the character at camera height, relaunches it at SALTOY + 11 = 19 and re-arms unaVez,
	/// so a further fall triggers gameOver again.
	/// </summary>
	public virtual void  continuar(  )
	{
		espera = false;
		float camaraY = camara.transform.position.y;
		Vector3 nuevaPos = transform.position;
		nuevaPos.y = camaraY;
		transform.position = nuevaPos;
		vYSpeed = SALTOY + 11;
		unaVez = true;
	} 
	
	public virtual void  terminarJuego(  )
	{
		// The stored high score is replaced only on a first save or when beaten.
		if ( !PlayerPrefs.HasKey( "highScore" ) ) {
			PlayerPrefs.SetInt("highScore",score);
		}else {
			int miHS = PlayerPrefs.GetInt( "highScore" );
			if ( score > miHS ) {
				PlayerPrefs.SetInt("highScore",score);
			}
		}
		cant = PlayerPrefs.GetInt( "cant" );
		cant++;
		PlayerPrefs.SetInt("cant",cant);
		Debug.Log( "cant!!" + cant );
		// For example, a stored cant of 2 becomes 3, and 3 % 3 == 0 starts the banner instead of
		// loading the ranking scene.
		if ( (cant % 3) == 0 ) {
			Debug.Log( "Cargando ADBannerView...." );
			StartCoroutine( cargaDeBanner() );
		}else {
			Debug.Log( "No cargo nada" );
			Application.LoadLevel("ranking");
		}
	}
	
	
	/// <summary>
	/// Cycles the interstitial preference through three states. State 0 draws 0..2 and moves to 1,
	/// state 1 draws 0..1 and moves to 2, and state 2 always returns 0. Any 0 resets the state to
	/// 0, so at most three calls pass before a 0, e.g. 2, 1, 0.
	/// </summary>
	public virtual int randomIntersitial (  )
	{
		if ( PlayerPrefs.HasKey( "interstitial" ) == false ) {
			PlayerPrefs.SetInt("interstitial",0);
		}
		int miSacio = PlayerPrefs.GetInt( "interstitial" );
		int random;
		if ( miSacio == 0 ) {
			// Random.Range with int arguments excludes the upper bound, so this gives 0, 1 or 2.
			random = Random.Range( 0, 3 );
			PlayerPrefs.SetInt("interstitial",1);
			Debug.Log( "randomPref " + miSacio + " random " + random + " interstitial " + PlayerPrefs.GetInt( "interstitial" ) );
		}else {
			if ( miSacio == 1 ) {
				random = Random.Range( 0, 2 );
				PlayerPrefs.SetInt("interstitial",2);
				Debug.Log( "randomPref " + miSacio + " random " + random + " interstitial " + PlayerPrefs.GetInt( "interstitial" ) );
			}else {
				random = 0;
				Debug.Log( "randomPref " + miSacio + " random " + random );
			}
		}
		if ( random == 0 ) {
			PlayerPrefs.SetInt("interstitial",0);
			Debug.Log( "se setea 0 en interstitial" );
		}
		return random;
	}
	
	/// <summary>
	/// On Android with a network connection, it fetches text and uses it if it is non-empty,
	/// otherwise it calls the interstitial on myChartBoost. In every other case it instantiates the
	/// bannerMame prefab.
	/// </summary>
	public virtual IEnumerator cargaDeBanner (  ) {
		if ( Application.platform==RuntimePlatform.Android ) {
			if ( Application.internetReachability!=NetworkReachability.NotReachable ) {
				cargoUrl = false;
				timerBanner = Time.time;
				StartCoroutine( hayUrlNuestra() );
				// Polls once per second and stops after the text arrives or after about 3 s,
				// whichever comes first.
				while ( !(cargoUrl) && (Time.time - timerBanner) < 3 ) {
					yield return new WaitForSeconds( 1 );
				}
				if ( string.IsNullOrEmpty( stringURL ) ) {
					Debug.Log( "call_____ chartboost" );
					GameObject.Find("myChartBoost").GetComponent<myChartboost>().publicarIntertitial();
				}else {
					StartCoroutine( cargarBannerNuestro() );
				}
			}else {
				Object.Instantiate( Resources.Load( "bannerMame" ) );
			}
		}else {
		Object.Instantiate( Resources.Load( "bannerMame" ) ) ;
		}
	}
	
	/// <summary>
	/// The downloaded text becomes stringURL, which is later used as the banner's destino.
	/// </summary>
	public virtual IEnumerator hayUrlNuestra (  ) {
		WWW t_load = new WWW (URL_STRING_HTML);
		yield return t_load;
		if ( t_load.isDone ) {
			stringURL = t_load.text;
			Debug.Log( "string: " + stringURL );
			cargoUrl = true;
		}
	}

	/// <summary>
	/// Only when the download has no error, it loads the image into a texture, makes a centre-pivot
	/// sprite from a 480×800 region, and puts it with stringURL on a new bannerInterstitial
	/// instance.
	/// </summary>
	public virtual IEnumerator cargarBannerNuestro (  ) {
		WWW t_load = new WWW (URL_BANNER_HTML);
		Texture2D miTexture = null;
		Debug.Log( "tratando de cargar" );
		yield return t_load;
		if ( t_load.isDone && string.IsNullOrEmpty( t_load.error ) ) {
			Debug.Log( "2.............tratando de cargar" );
			miTexture = new Texture2D(480, 800);
			t_load.LoadImageIntoTexture( miTexture );
			Rect region = new Rect(0, 0, 480, 800);
			Sprite  sprite = Sprite.Create( miTexture, region, new Vector2(0.5F, 0.5F) );
			GameObject interstitial = (GameObject) Object.Instantiate( Resources.Load( "bannerInterstitial" ) );
			interstitial.GetComponent<SpriteRenderer>().sprite = sprite;
			interstitial.GetComponent<bannerNuestro>().destino = stringURL;
		}
	}

	public virtual void  cargarBannerFlash(  ) {
		Debug.Log( "cargando banner flash" );
		intertitial miIntertitial = new intertitial();
		miIntertitial.cargarUrl();
	}
	
	public virtual void  buscarMonedasEnRadio(  )
	{
		GameObject[] monedas ;
		monedas = GameObject.FindGameObjectsWithTag("moneda");
		GameObject unaMoneda ;
		int indice = 0;
		// Scans all objects tagged moneda and asks each one in range to be pulled toward the
		// character.
		for (int total = monedas.Length; indice<total; indice ++){
			unaMoneda = monedas[indice];
			// Only coins less than 2 units away on both axes, on either side, are pulled.
			if ( Mathf.Floor( Mathf.Abs( unaMoneda.transform.position.x - transform.position.x ) ) < 2 ) {
				if ( Mathf.Floor( Mathf.Abs( unaMoneda.transform.position.y - transform.position.y ) ) < 2 ) {
					unaMoneda.GetComponent<Moneda>().deboAtraer();
				}
			}
		}
	} 
	
	public virtual IEnumerator OnTriggerEnter2D( Collider2D other  )
	{
		// Platforms bounce only before the rocket, after the start, and whatever side they are
		// touched from.
		if (other.gameObject.tag=="plataforma" && powerCohete.active == false && comenzar == true) {
			// The jump sound plays only when the platform is below and the current speed is under
			// SALTOY.
			if ( other.transform.position.y < transform.position.y ) {
				if ( vYSpeed < SALTOY ) {
					StartCoroutine( audioFxJS.PlayMusic("salto") );
				}
			}
			// Speed is raised to SALTOY but never lowered, so a stronger boost such as a spring's
			// 15 is kept.
			if ( vYSpeed < SALTOY ) {
				vYSpeed = SALTOY;
			}
			miSprite.sprite = spriteDos;
			// After 0.4 s the normal sprite comes back unless a rocket started in the meantime.
			yield return new WaitForSeconds( 0.4f );
			if ( powerCohete.active == false ) {
				miSprite.sprite = spriteUno;
			}
			// A broken platform still gives one bounce and is deactivated only after the delay.
			if ( other.gameObject.GetComponent<plataforma>().esRota ) {
				other.gameObject.active = false;
			}
		}else {
			// Any other trigger named trampolin sets 18, even during the rocket.
			if ( other.gameObject.name.Contains( "trampolin" ) ) {
				vYSpeed = SALTOY + 10;
			}
		}
		
	} 
	
	public virtual void  tomoResorte(  )
	{
		// Sets speed to 15 and keeps the spring sprite until a platform contact swaps it; the
		// scheduler is called with "resorte".
		vYSpeed = SALTOY + 7;
		miSprite.sprite = spriteResorte;
		GameObject.Find("plataformaScheduler").GetComponent<plataformaScheduler>().eliminarResortesYPowerUps("resorte");
		StartCoroutine( audioFxJS.PlayMusic("resorte") );
	} 
	
	public virtual IEnumerator powerUp( string str  )
	{
		// Each power-up switches the other off and restarts timerPowerUp, so picking one up again
		// gives a fresh 3 s; other strings do nothing.
		if ( str == "iman" ) {
			powerCohete.active = false;
			powerIman.active = true;
			timerPowerUp = Time.time;
			StartCoroutine( audioFxJS.PlayMusic("powerUp") );
		}else {
			if ( str == "cohete" ) {
				// The flame is parented to the character at local (-0.1, -0.38) and destroyed when
				// the rocket ends in Update.
				fuego = (GameObject) Object.Instantiate( Resources.Load( "fuego2" ) );
				fuego.transform.parent = transform;
				Vector3 fuegoPos = fuego.transform.localPosition;
				fuegoPos.x = -0.1f;
				fuego.transform.localPosition = fuegoPos;
				Vector3 fuegoPos2 = fuego.transform.localPosition;
				fuegoPos2.y = -0.38f;
				fuego.transform.localPosition = fuegoPos2;
				powerIman.active = false;
				powerCohete.active = true;
				timerPowerUp = Time.time;
				vYSpeed = SALTOY;
				miSprite.sprite = spriteCohete;
				camara.GetComponent<cameraFollow>().esComun = false;
				StartCoroutine( audioFxJS.PlayMusic("powerUp") );
				yield return new WaitForSeconds( 0.2f );
				StartCoroutine( audioFxJS.PlayMusic("cohete") );
			}
		}
	} 
	
	public virtual void  pegaJunque(  )
	{
		// Reverses vertical speed, e.g. rising at 8 becomes falling at 8.
		vYSpeed *= -1;
		StartCoroutine( audioFxJS.PlayMusic("junque") );
	} 
	
	public virtual void  incrementarScore(  )
	{
		score++;
		StartCoroutine( audioFxJS.PlayMusic("estrella") );
		// The count that first passes the high score is still written to scoreText; later counts
		// go to highScoreText.
		if ( hayHighScore ) {
			highScoreText.text = score.ToString();
		}else {
			scoreText.text = score.ToString();
		}
		// The comparison uses the high score read in Start, and runs only once a stored high score
		// exists; when it passes, scoreText is destroyed.
		if ( PlayerPrefs.HasKey( "highScore" ) ) {
			if ( score > highScore ) {
				hayHighScore = true;
				Destroy( scoreText);
                
			}
		}
	}
}
