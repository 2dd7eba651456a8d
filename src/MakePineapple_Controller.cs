/*
 * Runs the pineapple step in rounds. Touching spawns a mince object that flies to objDest, and its
 * arrival posts READY_MAKE_PINEAPPLE. Making then hides objDest, spawns the pineapple prefab as
 * objMain and posts START_MAKE_PINEAPPLE. LIGHT_ICON plays the sender's animation, and a delayed
 * callback destroys the sender and re-enables objDest, idle state and the click hint.
 * GAME_FINISHED stops objMain's animation and sets finished, which prevents that reopening.
 */
using UnityEngine;

public class MakePineapple_Controller : Common_Item
{
    private GameObject objMain;
    public GameObject objDest;
    public GameObject prefObj;
    public GameObject prefPineapple;
    private bool finished;

    private void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("LIGHT_ICON", Ready);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("READY_MAKE_PINEAPPLE", Making);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("GAME_FINISHED", Finished);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("LIGHT_ICON", Ready);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("READY_MAKE_PINEAPPLE", Making);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("GAME_FINISHED", Finished);
    }

    private void Start()
    {
        objDest.SetActive(true);
        originPos = transform.position;
        state = State.idle;
        Singleton<Tips_Touch>.Instance.ShowClick(objTouch.transform.position + Vector3.up);
    }

    private void Finished(NotifyEvent evt)
    {
        objMain.GetComponent<Animation>().Stop();
        finished = true;
    }

    private void Ready(NotifyEvent evt)
    {
        // The sender must be a GameObject that carries an Animation.
        GameObject go = (GameObject)evt.Sender;
        go.GetComponent<Animation>().Play();
        Singleton<WaitToDoSomething>.Instance.DoThis(1, () => 
        {
            // finished is checked inside the callback, so a GAME_FINISHED posted during the delay
            // still stops the step from reopening.
            if (finished)
            {
                return;
            }
            DestroyObject(go);
            objDest.SetActive(true);
            state = State.idle;
            Singleton<Tips_Touch>.Instance.ShowClick(objTouch.transform.position + Vector3.up);
        });
    }

    private void Making(NotifyEvent evt)
    {
        objDest.SetActive(false);
        objMain = Instantiate(prefPineapple);

        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("START_MAKE_PINEAPPLE", gameObject));
    }

    public override void TouchDown()
    {
        GameObject go = Instantiate(prefObj);
        go.transform.position = objTouch.transform.position;
        go.GetComponent<MakePineapple_Mince>().MoveTo(objDest);
        // state stays wait until a LIGHT_ICON callback sets it back to idle.
        state = State.wait;
        Singleton<Tips_Touch>.Instance.Close();
    }
}
