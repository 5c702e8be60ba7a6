/*
 * Each test builds the example's scene through Partida, drives it with Program.Paso lines and
 * checks what the game printed or kept in PlayerPrefs. The cases cover a touch at the screen's
 * exact middle, muted sound, the pause of pick-ups after a spring or a rocket, the banner shown on
 * the third game, the Chartboost interstitial followed by the ranking, and Escape on each
 * platform. Random is seeded with 7 in Partida, so the spawned platforms repeat from run to run.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class Reglas : Partida {
	
	[Fact]
	public void ElToqueEnLaMitadExactaVaALaDerecha ()
	{
		Empezar();
		// 240 is exactly half of the stub's Screen.width of 480, so this touch falls on the border
		// between the two halves.
		Program.Paso("touch 240 400 1");
		Assert.Contains("240 tipoInput 2", Salida());
	}
	
	[Fact]
	public void SinSonidoNoSuenaNada ()
	{
		Empezar("sound=0");
		Program.Paso("60");
		Assert.DoesNotContain("sound", Salida());
	}
	
	[Theory]
	[InlineData("resorte", 2)]
	[InlineData("cohete", 3)]
	public void LosObjetosSePausanTrasUnResorteOUnCohete (string tipo, float segundos)
	{
		Program.ArmarEscena();
		Program.Paso("1");
		plataformaScheduler scheduler = GameObject.Find("plataformaScheduler").GetComponent<plataformaScheduler>();
		scheduler.eliminarResortesYPowerUps(tipo);
		// For a spring this runs 2 × 60 − 4 = 116 frames, which is still inside the pause, so 200
		// platforms place no objects; the 8 frames below carry it past 120.
		Program.Paso((segundos * 60 - 4).ToString());
		for(int i = 0; i < 200; i++)
			scheduler.instanciarPlataforma(i % 3, 0, 0);
		Assert.Empty(GameObject.FindGameObjectsWithTag("objetos"));
		Program.Paso("8");
		for(int i = 0; i < 200; i++)
			scheduler.instanciarPlataforma(i % 3, 0, 0);
		Assert.NotEmpty(GameObject.FindGameObjectsWithTag("objetos"));
	}
	
	[Theory]
	[InlineData(RuntimePlatform.LinuxPlayer, NetworkReachability.ReachableViaLocalAreaNetwork)]
	[InlineData(RuntimePlatform.Android, NetworkReachability.NotReachable)]
	public void CadaTercerJuegoSinAndroidOSinRedBannerMame (RuntimePlatform plataforma, NetworkReachability red)
	{
		personajeMov p = Empezar("cant=2");
		Application.platform = plataforma;
		Application.internetReachability = red;
		p.terminarJuego();
		Program.Paso("1");
		Assert.NotNull(GameObject.Find("bannerMame(Clone)"));
		Assert.Equal(3, PlayerPrefs.GetInt("cant"));
		Assert.DoesNotContain("LoadLevel", Salida());
	}
	
	[Fact]
	public void SinBannerNuestroElIntersticialDeChartboostYLuegoRanking ()
	{
		personajeMov p = Empezar("cant=5");
		Application.platform = RuntimePlatform.Android;
		Servidor.Apuntar(p, Servidor.Servir(""));
		p.terminarJuego();
		Hasta("Chartboost interstitial", 70);
		Assert.DoesNotContain("LoadLevel", Salida());
		// The Chartboost stub reports the ad closed on the frame after Show, and that callback is
		// what prints the ranking load.
		Program.Paso("1");
		Assert.Contains("LoadLevel ranking", Salida());
	}
	
	[Theory]
	[InlineData(RuntimePlatform.Android, true)]
	[InlineData(RuntimePlatform.LinuxPlayer, false)]
	public void EscapeSoloEnAndroidVuelveAMain (RuntimePlatform plataforma, bool vuelve)
	{
		Application.platform = plataforma;
		Empezar();
		Program.Paso("1 Escape");
		Assert.Equal(vuelve, Salida().Contains("LoadLevel main"));
	}
}
