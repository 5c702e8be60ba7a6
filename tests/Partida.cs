using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new scene of the example for each test, its own PlayerPrefs file, and what it prints.</summary>
public class Partida : IDisposable {
	
	StringWriter salida = new StringWriter();
	TextWriter consola = Console.Out;
	
	public Partida ()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.GetTempFileName();
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		UnityEngine.Random.InitState(7);
		Console.SetOut(salida);
	}
	
	public void Dispose ()
	{
		Console.SetOut(consola);
		File.Delete(PlayerPrefs.path);
	}
	
	/// <summary>What the game printed since the last call.</summary>
	protected string Salida ()
	{
		string texto = salida.ToString();
		salida.GetStringBuilder().Clear();
		return texto;
	}
	
	/// <summary>Starts with a stored name and these PlayerPrefs, and runs until the first jump.</summary>
	protected personajeMov Empezar (params string[] prefs)
	{
		File.WriteAllLines(PlayerPrefs.path, prefs);
		PlayerPrefs.SetString("miNombre", "ana");
		Program.ArmarEscena();
		Program.Paso("91");
		return GameObject.Find("personaje").GetComponent<personajeMov>();
	}
	
	/// <summary>Stops the spawning and clears what was spawned, so that only what the test places is met; returns the coins put away.</summary>
	protected GameObject[] SinSpawns ()
	{
		GameObject lejos = new GameObject("lejos");
		lejos.transform.position = new Vector3(0, 1000, 0);
		GameObject.Find("plataformaScheduler").GetComponent<plataformaScheduler>().plataformaActual = lejos;
		foreach(GameObject objeto in GameObject.FindGameObjectsWithTag("objetos"))
			UnityEngine.Object.Destroy(objeto);
		foreach(GameObject plataforma in GameObject.FindGameObjectsWithTag("plataforma"))
			plataforma.active = plataforma.name == "plataforma";
		GameObject[] monedas = GameObject.FindGameObjectsWithTag("moneda");
		foreach(GameObject moneda in monedas)
			moneda.active = false;
		return monedas;
	}
	
	/// <summary>Runs a frame at a time until the game prints this, at most a number of frames.</summary>
	protected void Hasta (string texto, int frames = 300)
	{
		string visto = "";
		for(int i = 0; i < frames && !visto.Contains(texto); i++)
		{
			Program.Paso("1");
			visto += Salida();
		}
		Assert.Contains(texto, visto);
	}
	
	protected GameObject Poner (string prefab, Vector3 posicion)
	{
		GameObject objeto = (GameObject) UnityEngine.Object.Instantiate(Resources.Load(prefab));
		objeto.transform.position = posicion;
		return objeto;
	}
}
