/*
 * Keeps one persistent object that asks the current Android activity to show an interstitial ad.
 * It does nothing when ads are disabled, or when a delayed request comes before the configured
 * start time.
 */
using UnityEngine;
using System;

public class UI_ShowAd : Singleton<UI_ShowAd>
{

    public bool isShowAd = true;

	string strDateTime = "2018-12-13 20:00:00";
	
	AndroidJavaObject ajc;

	private void Awake()
	{
		if (UI_ShowAd.Instance.gameObject != this.gameObject)
		{
			DestroyObject(this.gameObject);
		}
		else
		{
			DontDestroyOnLoad(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void Show(bool isDelay)
	{
	    if (!isShowAd)
	    {
	        Debug.Log("已禁止广告");
	        return;
	    }
		Debug.Log("准备弹广告");
		if (isDelay)
		{
			// With isDelay, the ad is shown only once the local time has reached strDateTime.
			// Compare returns a value above zero while that moment is still ahead.
			DateTime t1 = Convert.ToDateTime(strDateTime);
			int result = DateTime.Compare(t1, DateTime.Now);

			if (result > 0)
			{
				return;
			}
		}

		Debug.Log("正式弹插屏广告");
		// The activity is looked up again on every call instead of reusing the one found in Start.
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		ajc = jc.GetStatic<AndroidJavaObject>("currentActivity");
		ajc.Call("ShowOppoAD");
	}
}
