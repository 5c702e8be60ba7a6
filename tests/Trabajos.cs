/*
 * Drives the game scene frame by frame through Program.ArmarEscena and Program.Paso, then checks
 * scene objects, PlayerPrefs and printed output for each game feature. Paso takes a frame count,
 * optionally with a held key, a touch at screen coordinates or typed text, and returns the text
 * printed during those frames. Helpers inherited from Partida prepare the character and place
 * objects, and Servidor serves the ad addresses in the banner test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, through the example's scene and input.</summary>
public class Trabajos : Partida {
	
	[Fact]
	public void NombreConElTecladoEnPantalla ()
	{
		// The platform is set before the scene is built, so code that reads it during setup
		// already sees Android.
		Application.platform = RuntimePlatform.Android;
		Program.ArmarEscena();
		Program.Paso("1");
		Assert.Null(GameObject.Find("okButton"));
		// This first touch does not store the name yet, as the next assertion checks.
		Program.Paso("touch 240 320 1");
		Assert.False(PlayerPrefs.HasKey("miNombre"));
		Program.Paso("type ana");
		Program.Paso("2");
		Assert.Equal("ana", GameObject.Find("textoUser").GetComponent<TextMesh>().text);
		// A second touch at the same point stores the typed name and removes the name panel's
		// clone.
		Program.Paso("touch 240 320 1");
		Assert.Equal("ana", PlayerPrefs.GetString("miNombre"));
		Assert.Null(GameObject.Find("setName(Clone)"));
		// About 90 frames after the name is saved, the printed state shows the character's first
		// bounce speed of 7.75.
		Assert.Contains("vY=7.75", Program.Paso("90"));
	}
	
	[Fact]
	public void NombreDesdeLasTeclasSinTecladoEnPantalla ()
	{
		Program.ArmarEscena();
		// The expected "ab" means the two keypad presses leave nothing behind once Delete and
		// Backspace have run.
		foreach(string paso in new[] { "1 A", "1 Keypad1", "1 Keypad1", "1 Delete", "1 Backspace", "1 B" })
			Program.Paso(paso);
		Program.Paso("touch 240 320 1");
		Assert.Equal("ab", PlayerPrefs.GetString("miNombre"));
	}
	
	[Fact]
	public void ComienzoConNombreGuardado ()
	{
		// The prefs file is written as key=value lines before the scene exists, so a saved name is
		// already present at startup and the name entry is skipped.
		File.WriteAllLines(PlayerPrefs.path, new[] { "miNombre=ana", "sound=1" });
		Program.ArmarEscena();
		Assert.Contains("vY=0.00", Program.Paso("90"));
		Assert.Equal("sound comienzo", Salida().Trim());
		// The character waits with vY=0 until this step, then starts at vY=8 while the music
		// begins.
		Assert.Contains("vY=8.00", Program.Paso("1"));
		Assert.Contains("sound musica", Salida());
	}
	
	[Fact]
	public void ConduccionConFlechasYToques ()
	{
		personajeMov p = Empezar();
		SinSpawns();
		// The ground is widened to 10 units so the character keeps landing on it while it moves
		// sideways.
		GameObject.Find("plataforma").GetComponent<BoxCollider2D>().size = new Vector2(10, 0.2f);
		float x = p.transform.position.x;
		Program.Paso("20 LeftArrow");
		Assert.True(p.transform.position.x < x && p.transform.localScale.x < 0);
		x = p.transform.position.x;
		// A touch on the right half (x 400) moves the character right and flips it to face right.
		// The touch at x 100 below moves it left.
		Program.Paso("touch 400 400 20");
		Assert.True(p.transform.position.x > x && p.transform.localScale.x > 0);
		Program.Paso("30");
		x = p.transform.position.x;
		// After 30 frames without input, 60 more frames may drift it by at most 0.3.
		Program.Paso("60");
		Assert.InRange(p.transform.position.x - x, 0, 0.3f);
		x = p.transform.position.x;
		Program.Paso("touch 100 400 20");
		Assert.True(p.transform.position.x < x);
		float maximo = -10;
		// Holding right for 300 frames must never carry x past the range 1.7 to 1.75, which acts
		// as a bound on the right.
		for(int i = 0; i < 300; i++)
		{
			Program.Paso("1 RightArrow");
			maximo = System.Math.Max(maximo, p.transform.position.x);
		}
		Assert.InRange(maximo, 1.7f, 1.75f);
	}
	
	[Fact]
	public void PlataformasRebotanLasRotasDesaparecenYElTrampolin ()
	{
		personajeMov p = Empezar("sound=1");
		SinSpawns();
		GameObject suelo = GameObject.Find("plataforma");
		// A broken ground still bounces once at 7.75, stays for 20 frames and is gone 10 frames
		// later.
		suelo.GetComponent<plataforma>().esRota = true;
		Hasta("sound salto");
		Assert.Equal(7.75f, p.vYSpeed);
		Program.Paso("20");
		Assert.True(suelo.active);
		Program.Paso("10");
		Assert.False(suelo.active);
		GameObject.Find("trampolin").transform.position = p.transform.position;
		Program.Paso("1");
		// The trampoline adds 10 to the ordinary 7.75 bounce.
		Assert.Equal(17.75f, p.vYSpeed);
	}
	
	[Fact]
	public void PlataformaMovilOscilaDondeSeLaPuso ()
	{
		Program.ArmarEscena();
		GameObject suelo = GameObject.Find("plataforma");
		suelo.GetComponent<plataforma>().setMobible();
		float[] xs = Enumerable.Range(0, 400).Select(i => { Program.Paso("1"); return suelo.transform.position.x; }).ToArray();
		Assert.True(xs.Min() < -0.1f && xs.Max() > 0.1f);
		// Over 400 frames the moving platform must swing to both sides of its start at x 0, with a
		// total span of 0.4 to 2.1.
		Assert.InRange(xs.Max() - xs.Min(), 0.4f, 2.1f);
	}
	
	[Fact]
	public void SpawnsDePlataformasMonedasYObjetos ()
	{
		Program.ArmarEscena();
		Program.Paso("120");
		GameObject[] plataformas = GameObject.FindGameObjectsWithTag("plataforma");
		Assert.True(plataformas.Max(o => o.transform.position.y) > 8);
		// Index 10 is the character right after the 10 letters of "plataforma". For example,
		// "plataforma2(Clone)" gives '2', which must use the sprite "plataformaDos". Entry 0 is
		// never matched.
		Assert.All(plataformas.Where(o => o.name.Contains("(Clone)")), o => Assert.Equal(
			new[] { "", "plataformaUno", "plataformaDos", "plataformaTres" }[o.name[10] - '0'], o.GetComponent<SpriteRenderer>().sprite.name));
		Assert.All(GameObject.FindGameObjectsWithTag("moneda"), o => Assert.InRange(o.transform.position.x, -1.8f, 1.8f));
		plataformaScheduler scheduler = GameObject.Find("plataformaScheduler").GetComponent<plataformaScheduler>();
		// Builds 60 platforms with types 0, 1, 2 in turn and collects each newest one, so a kind
		// that appears only sometimes is likely to be seen.
		System.Func<plataforma[]> crear = () => Enumerable.Range(0, 60).Select(i => {
			scheduler.instanciarPlataforma(i % 3, 0, 0);
			return scheduler.plataformaActual.GetComponent<plataforma>();
		}).ToArray();
		Assert.DoesNotContain(crear(), o => o.esRota);
		// After 800 frames broken platforms appear, but moving ones and the anvil do not yet. Each
		// later 900-frame wait unlocks the next of these.
		Program.Paso("800");
		Assert.Contains(crear(), o => o.esRota && o.GetComponent<SpriteRenderer>().sprite.name.EndsWith("Rota"));
		Assert.DoesNotContain(crear(), o => o.esMobible);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("objetos"));
		Assert.Null(GameObject.Find("yunque(Clone)"));
		Program.Paso("900");
		Assert.Contains(crear(), o => o.esMobible);
		Program.Paso("900");
		crear();
		Assert.NotNull(GameObject.Find("yunque(Clone)"));
	}
	
	[Fact]
	public void MonedasSumanYPasanAlRecord ()
	{
		personajeMov p = Empezar("highScore=1", "sound=1");
		GameObject[] monedas = SinSpawns();
		Salida();
		monedas[0].active = true;
		monedas[0].transform.position = p.transform.position;
		// The saved record of 1 is not beaten by a score of 1, so the record text stays empty.
		// Three coins raise the record to 3.
		Assert.Contains("score=1 highScore= ", Program.Paso("1"));
		Assert.Contains("sound estrella", Salida());
		Assert.False(monedas[0].active);
		for(int i = 1; i < 3; i++)
		{
			monedas[i].active = true;
			monedas[i].transform.position = p.transform.position;
			Program.Paso("1");
		}
		Assert.Null(GameObject.Find("scoreText").GetComponent<TextMesh>());
		Assert.Contains("highScore=3 ", Program.Paso("1"));
	}
	
	[Fact]
	public void ImanAtraeLasMonedasDeSuRadioTresSegundos ()
	{
		personajeMov p = Empezar();
		GameObject[] monedas = SinSpawns();
		monedas[0].active = monedas[1].active = true;
		// The near coin is about 2.12 away and gets pulled in. The far one, about 4.24 away, must
		// not move.
		monedas[0].transform.position = p.transform.position + new Vector3(-1.5f, -1.5f, 0);
		monedas[1].transform.position = p.transform.position + new Vector3(-3, -3, 0);
		Vector3 lejos = monedas[1].transform.position;
		Poner("iman", p.transform.position);
		Program.Paso("40");
		Assert.True(p.powerIman.active);
		Assert.False(monedas[0].active);
		Assert.Equal(lejos, monedas[1].transform.position);
		// The magnet is still on 170 frames after pickup and off 20 frames later.
		Program.Paso("130");
		Assert.True(p.powerIman.active);
		Program.Paso("20");
		Assert.False(p.powerIman.active);
	}
	
	[Fact]
	public void CoheteSubeTresSegundosYSeDeshace ()
	{
		personajeMov p = Empezar("sound=1");
		SinSpawns();
		cameraFollow camara = GameObject.Find("camara").GetComponent<cameraFollow>();
		Poner("cohete", p.transform.position);
		Program.Paso("2");
		Assert.True(p.powerCohete.active);
		Assert.Same(p.spriteCohete, p.miSprite.sprite);
		Assert.False(camara.esComun);
		// The fire effect is made a child of the character, so it follows the character until it
		// is removed.
		Assert.Same(p.transform, GameObject.Find("fuego2(Clone)").transform.parent);
		Program.Paso("160");
		Assert.Equal(8, p.vYSpeed);
		Assert.Contains("sound powerUp\nsound cohete", Salida());
		Program.Paso("25");
		Assert.False(p.powerCohete.active);
		Assert.Same(p.spriteDos, p.miSprite.sprite);
		Assert.True(camara.esComun);
		Assert.Null(GameObject.Find("fuego2(Clone)"));
		Assert.True(p.vYSpeed < 8);
	}
	
	[Fact]
	public void ResorteSaltaMasYYunqueInvierte ()
	{
		personajeMov p = Empezar("sound=1");
		SinSpawns();
		// A second object far above checks that taking the spring removes every object tagged
		// objetos, not just the spring.
		Poner("iman", new Vector3(1, 50, 0));
		Poner("resorte", p.transform.position);
		Program.Paso("1");
		// The spring gives 14.75, which is 7 more than an ordinary bounce. The anvil then sets the
		// speed to -15.
		Assert.Equal(14.75f, p.vYSpeed);
		Assert.Same(p.spriteResorte, p.miSprite.sprite);
		Assert.Empty(GameObject.FindGameObjectsWithTag("objetos"));
		Assert.Contains("sound resorte", Salida());
		Poner("yunque", p.transform.position);
		Program.Paso("1");
		Assert.Equal(-15, p.vYSpeed);
		Assert.Contains("sound junque", Salida());
	}
	
	[Fact]
	public void GameOverVideoLuegoFinDelJuego ()
	{
		personajeMov p = Empezar();
		GameObject moneda = SinSpawns()[0];
		moneda.active = true;
		moneda.transform.position = p.transform.position;
		Program.Paso("1");
		// With the ground gone the character falls until the video ad is called. One step later it
		// is launched upward at 19.
		GameObject.Find("plataforma").active = false;
		Hasta("Chartboost video");
		Program.Paso("1");
		Assert.Equal(19, p.vYSpeed);
		Hasta("LoadLevel ranking");
		// At game end the score becomes the record, the play count goes from 0 to 1 and the
		// character is removed.
		Assert.Equal(int.Parse(p.scoreText.text), PlayerPrefs.GetInt("highScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("cant"));
		Assert.Null(GameObject.Find("personaje"));
	}
	
	[Fact]
	public void BannerNuestroEnAndroidConRedAbreSuEnlace ()
	{
		personajeMov p = Empezar("cant=2");
		Application.platform = RuntimePlatform.Android;
		// The server answers requests in arrival order and ignores the path. The first request to
		// it gets the link text and the second gets the image bytes.
		string servidor = Servidor.Servir("http://destino.example/", "imagen");
		Servidor.Apuntar(p, servidor);
		p.terminarJuego();
		Program.Paso("70");
		Assert.Equal("imagen", System.Text.Encoding.UTF8.GetString(GameObject.Find("bannerInterstitial(Clone)").GetComponent<SpriteRenderer>().sprite.texture.data));
		Program.Paso("touch 100 200 1");
		Assert.Contains("OpenURL http://destino.example/", Salida());
	}
	
	[Fact]
	public void CloseDelBannerVuelveAMain ()
	{
		Empezar();
		Poner("bannerMame", new Vector3());
		// This touch lands on the banner's close control.
		Program.Paso("touch 360 680 1");
		Assert.Contains("LoadLevel main", Salida());
	}
	
	[Fact]
	public void PopUpCreceYVuelveASuEscala ()
	{
		Program.ArmarEscena();
		GameObject pieza = Poner("bannerMame", new Vector3());
		pieza.transform.localScale = new Vector3(2, 1, 1);
		// For 18 frames the scale stays at its set x of 2. It then peaks between 2.3 and 2.33 and
		// returns exactly to its set scale.
		Program.Paso("18");
		Assert.Equal(2, pieza.transform.localScale.x);
		float maximo = Enumerable.Range(0, 60).Max(i => { Program.Paso("1"); return pieza.transform.localScale.x; });
		Assert.InRange(maximo, 2.3f, 2.33f);
		Program.Paso("30");
		Assert.Equal(new Vector3(2, 1, 1), pieza.transform.localScale);
	}
	
	[Fact]
	public void CamaraSigueHaciaArribaYNuncaBaja ()
	{
		personajeMov p = Empezar();
		SinSpawns();
		Transform camara = GameObject.Find("camara").transform;
		float maximo = Enumerable.Range(0, 60).Max(i => { Program.Paso("1"); return p.transform.position.y; });
		Assert.True(maximo > 0);
		// The camera's height matches the highest point reached, to 3 decimals, and it stays there
		// while the character falls below it.
		Assert.Equal(maximo, camara.position.y, 3);
		Assert.True(p.transform.position.y < camara.position.y);
	}
	
	[Fact]
	public void LlamadasPublicasSinLlamador ()
	{
		personajeMov p = Empezar();
		int[] vistos = new int[3];
		int etapa = 0;
		for(int i = 0; i < 200; i++)
		{
			// The allowed range shrinks with each non-zero draw. From stage 0 a draw of 1 allows 0
			// to 1 next, another 1 allows only 0, and a 0 resets the stage. The stage is mirrored
			// in PlayerPrefs "interstitial".
			int sorteo = p.randomIntersitial();
			Assert.InRange(sorteo, 0, 2 - etapa);
			vistos[sorteo]++;
			etapa = sorteo == 0 ? 0 : etapa + 1;
			Assert.Equal(etapa, PlayerPrefs.GetInt("interstitial"));
		}
		Assert.All(vistos, n => Assert.True(n > 0));
		p.cargarBannerFlash();
		Assert.Contains("OpenURL http://ads.example/adsInterstitial/adInterstitialBaron.html", Salida());
	}
}
