using UnityEngine;

/// <summary>
/// Our own interstitial page.
/// </summary>
public class intertitial {
	
	string URL_STRING_HTML = "http://ads.example/adsInterstitial/adInterstitialBaron.html";
	
	public void cargarUrl ()
	{
		Application.OpenURL(URL_STRING_HTML);
	}
}
