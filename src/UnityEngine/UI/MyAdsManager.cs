/*
 * Bridges game code to ads shown on Android through static calls on the Unity player Java class,
 * and reports each outcome to one registered callback. ShowAds checks availability first: if
 * nothing is ready it requests a load and reports failure at once, otherwise it asks Java to show
 * the ad. Results coming back as numeric strings go through OnAdsCompleted or OnAdsRejected into
 * OnAdsResult. Two coroutines show interstitials at random intervals; focus changes restart them
 * and pause stops them.
 */
using System;
using UnityEngine;

namespace UnityEngine.UI
{
	/// <summary>
	/// Members cross to Java as their int values (REWARD_VIDEO 0, INTERSTITIAL 1, BANNER 2) and are
	/// parsed back from strings, so reordering changes their meaning both ways.
	/// </summary>
	public enum eMyAdsTypes
	{
		REWARD_VIDEO,
		INTERSTITIAL,
		BANNER
	}
	public partial class MyAdsManager : MonoBehaviour
	{
		/// <summary>
		/// Only one callback is kept; SetCallback replaces any earlier one, and while it is null
		/// results are only logged.
		/// </summary>
		private Action<eMyAdsTypes, bool> callback;
		private static MyAdsManager instance;

		public void SetCallback(Action<eMyAdsTypes , bool> val)
        {
			callback = val;
        }
		public void ShowAds(eMyAdsTypes adsType,string arg)
		{
			try
			{
				Debug.Log("####################ShowAds, adsType: " + adsType + ", " + arg);
				if (IsAdsAvailable(adsType,arg) == false)
				{
					// The caller gets false right away instead of waiting for this load.
					RequestAds(adsType   ,  arg);
					OnAdsResult(adsType, false);
				}
				else
				{
					using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
					{
						javaClass.CallStatic("showAds", (int)adsType,arg);
					}
				}
			}
			catch (Exception e)
			{
				// Exceptions, such as the Java bridge failing, still produce a false result so the
				// caller hears back.
				Debug.Log("##: " + e.Message + ", " + e.StackTrace);
				OnAdsResult(adsType, false);
			}
		}

		public void HideAds(eMyAdsTypes adsType)
		{
			Debug.Log("####################HideAds, adsType: " + adsType);
			try
			{
				using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					javaClass.CallStatic("hideAds", (int)adsType);
				}
			}
			catch (Exception e)
			{
				Debug.Log("##: " + e.Message + ", " + e.StackTrace);
				Debug.Log("#No hideAds");
			}
		}

		public bool IsAdsAvailable(eMyAdsTypes adsType,string arg)
		{
			try
			{
				using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					return javaClass.CallStatic<bool>("isAdsAvailable", (int)adsType,arg);
				}
			}
			catch (Exception e)
			{
				Debug.Log("##: " + e.Message + ", " + e.StackTrace);
				return false;
			}
		}
		public bool RequestAds(eMyAdsTypes adsType, string arg)
		{
			try
			{
				using (AndroidJavaClass javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
				{
					return javaClass.CallStatic<bool>("requestAds", (int)adsType, arg);
				}
			}
			catch (Exception e)
			{
				Debug.Log("##: " + e.Message + ", " + e.StackTrace);
				return false;
			}
		}
		public void OnAdsCompleted(string adsType)
		{
			int _adsType = -1;
			// Non-numeric input returns without a callback, but any number is cast, even one
			// outside the enum.
			if (!Int32.TryParse(adsType, out _adsType))
				return;
			OnAdsResult((eMyAdsTypes)_adsType, true);
		}

		public void OnAdsRejected(string adsType)
		{
			int _adsType = -1;
			if (!Int32.TryParse(adsType, out _adsType))
				return;
			OnAdsResult((eMyAdsTypes)_adsType, false);
		}

		public void OnAdsResult(eMyAdsTypes adsType, bool result)
		{
			if (callback != null)
				callback(adsType, result);
			else
				Debug.Log("##RegisterCallback");
		}

		public static MyAdsManager Instance
		{
			get
			{
				if (null == instance)
				{
					// Built on first access and kept across scene loads; its Start then begins
					// both timers.
					GameObject go = new GameObject(typeof(MyAdsManager).Name);
					GameObject.DontDestroyOnLoad(go);
					instance = go.AddComponent<MyAdsManager>();
				}
				return instance;
			}
		}

		System.Collections.IEnumerator RandomAds()
		{
			while(true)
			{
				// The int overload excludes the maximum, so the wait is 300 to 599 seconds.
				yield return new WaitForSeconds(UnityEngine.Random.Range(300, 600));
			     
				ShowAds(eMyAdsTypes.INTERSTITIAL,"splashrandom");
			}
		}

		public void Start()
		{
			// Started by name so the by-name StopCoroutine calls can stop them.
			StartCoroutine("RandomAds");
			StartCoroutine("RandomInterstitial");
		}
		System.Collections.IEnumerator RandomInterstitial()
		{
			while (true)
			{
				yield return new WaitForSeconds(UnityEngine.Random.Range(120, 180));

				ShowAds(eMyAdsTypes.INTERSTITIAL, "intervalrandom");
			}
		}

		void OnApplicationFocus()
		{
			StopCoroutine("RandomAds");
			StopCoroutine("RandomInterstitial");
			// Stopping first avoids duplicate loops, and each restart begins a fresh random wait.
			StartCoroutine("RandomAds");
			StartCoroutine("RandomInterstitial");
		}
		void OnApplicationPause()
		{
			StopCoroutine("RandomAds");
			StopCoroutine("RandomInterstitial");

		}
	} 
}
