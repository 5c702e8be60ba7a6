using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the game's sounds by name through the AudioSource of the object "audioFx", when PlayerPrefs
/// "sound" is 1.
/// </summary>
public class audioFx : MonoBehaviour {
	
	public IEnumerator PlayMusic(string nombre)
	{
		if ( PlayerPrefs.GetInt("sound")==1 ) {
			AudioSource fuente = GetComponent<AudioSource>();
			fuente.clip = Resources.Load("sonidos/" + nombre) as AudioClip;
			fuente.Play();
		}
		yield break;
	}
}
