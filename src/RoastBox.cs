/*
 * Runs the roasting step through notifications. SETUP_PINEAPPLE shows the hand, and
 * CLOSE_ROAST_BOX closes the box and arms it. StartRoast, once armed, waits 10 seconds, then
 * reopens the box and posts ROAST_FINISHED and then GAME_FINISHED. The state field makes
 * StartRoast do nothing unless the box has been closed.
 */
using UnityEngine;

public class RoastBox : MonoBehaviour {

    #region Property
    /// <summary>
    /// Sorting orders applied together with the closed and open sprites.
    /// </summary>
    public int closeOrder;
    public int openOrder;
    public SpriteRenderer sr;
    public Sprite spOpen;
    public Sprite spClose;
    public GameObject objHand;

    /// <summary>
    /// Starts as idle, the enum's first value, so StartRoast is ignored until Close runs.
    /// </summary>
    private State state;
    private enum State
    {
        idle,
        wait,
        roast,
        finished
    }
    #endregion

    /// <summary>
    /// Registering in Awake means the observers exist before any Start runs.
    /// </summary>
    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_ROAST_BOX", Close);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("SETUP_PINEAPPLE", StartClose);
    }

    void Start()
    {
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_ROAST_BOX", Close);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("SETUP_PINEAPPLE", StartClose);
    }

    private void Close(NotifyEvent evt)
    {
        sr.sprite = spClose;
        sr.sortingOrder = closeOrder;
        objHand.SetActive(false);
        state = State.wait;
        // The switch object is looked up by name; if it is absent, no click tip is shown.
        GameObject kai = GameObject.Find("开关");
        if(kai != null)
        {
            Singleton<Tips_Touch>.Instance.ShowClick(kai.transform.position + Vector3.up);
        }
        Singleton<AudioManager>.Instance.PlayEffect("完成");
    }

    private void StartClose(NotifyEvent evt)
    {
        //出菠萝要点击按钮
        objHand.SetActive(true);
    }

    public void StartRoast()
    {
        //按钮音效
        Singleton<AudioManager>.Instance.PlayEffect("按钮");
        // The button sound plays even when the press is ignored; only the wait state starts a
        // roast, so repeat presses during roasting do nothing.
        if (state != State.wait)
            return;
        Debug.Log("开始烤");
        Singleton<Tips_Touch>.Instance.Close();
        Singleton<WaitToDoSomething>.Instance.DoThis(10, () =>
        {
            RoastFinished();
        });
        Singleton<UI_Countdown>.Instance.Run();
        state = State.roast;
    }

    private void RoastFinished()
    {
        sr.sprite = spOpen;
        sr.sortingOrder = openOrder;
        // ROAST_FINISHED is posted before GAME_FINISHED, so the pineapple box switches to its
        // roasted sprite first.
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ROAST_FINISHED", gameObject));
        state = State.finished;
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("GAME_FINISHED", gameObject));
    }
}
