/*
 * Starts the make timer and shows the scene on start, and plays this object's Animation when
 * SETUP_DUMPLING_COMPLETED is posted.
 */
using UnityEngine;

public class SteamDumpling_Cover : MonoBehaviour
{
    void Awake()
    {
        // Registering in Awake puts the observer in place before Start runs.
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("SETUP_DUMPLING_COMPLETED", Cover);
    }

    void Start ()
    {
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("SETUP_DUMPLING_COMPLETED", Cover);
    }

    void Cover (NotifyEvent evt)
    {
		GetComponent<Animation>().Play();
	}
}
