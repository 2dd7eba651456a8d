/*
 * Gets the current Android activity at Start; LikeUs calls its RateUs method with a fixed package
 * name, and both handlers set Time.timeScale back to 1.
 */
using UnityEngine;

public class UI_LikeUs : MonoBehaviour {

    AndroidJavaObject ajc;

    // Use this for initialization
    void Start () {
        AndroidJavaClass ajc_unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        ajc = ajc_unity.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public void LikeUs()
    {
        ajc.Call("RateUs", "", "com.example.ChineseFoodMaker");
        Time.timeScale = 1.0f;
    }

    public void DontLikeUs()
    {
        Time.timeScale = 1.0f;
    }

    // Update is called once per frame
    void Update () {
		
	}
}
