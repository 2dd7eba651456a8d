/*
 * Uses the same activity lookup as UI_LikeUs; GoToApp passes the caller's package name to RateUs,
 * and both handlers set Time.timeScale back to 1.
 */
using UnityEngine;

public class UI_More : MonoBehaviour {

    AndroidJavaObject ajc;
    // Use this for initialization
    void Start () {
        AndroidJavaClass ajc_unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = ajc_unity.GetStatic<AndroidJavaObject>("currentActivity");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void GoToApp(string packageName)
    {
        ajc.Call("RateUs", "", packageName);
        Time.timeScale = 1.0f;
    }

    public void Back()
    {
        Time.timeScale = 1.0f;
    }
}
