using UnityEngine;
using ChartboostSDK;

/// <summary>
/// Publishes the ads through Chartboost, on the same object ("myChartBoost"): after the video play goes
/// on, after the interstitial the ranking loads.
/// </summary>
public class myChartboost : MonoBehaviour {
	
	public void publicarVideo ()
	{
		GetComponent<Chartboost>().Show("video", GameObject.Find("personaje").GetComponent<personajeMov>().continuar);
	}
	
	public void publicarIntertitial ()
	{
		GetComponent<Chartboost>().Show("interstitial", () => Application.LoadLevel("ranking"));
	}
}
