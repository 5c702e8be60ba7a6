// Stand-in for the Chartboost ads SDK, which can't be had here: it shows no ad, and reports the ad closed on a
// later frame.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class Chartboost : MonoBehaviour
	{
		Action onClose;
		float shownAt;

		public void Show(string ad, Action onClose)
		{
			Debug.Log("Chartboost " + ad + ": no ad shown");
			this.onClose = onClose;
			shownAt = Time.time;
		}

		void Update()
		{
			if (onClose != null && Time.time > shownAt)
			{
				Action close = onClose;
				onClose = null;
				close();
			}
		}
	}
}
