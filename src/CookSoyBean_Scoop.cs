/*
 * A scoop that removes bubbles: dragging it onto a bubble snaps it beside the bubble, plays its
 * animation, calls the bubble's Scoop and then waits. Each REMOVE_BUBBLE notification counts one
 * bubble off. When the count reaches zero it posts ADD_SOY and hides its touch area; otherwise it
 * returns to idle with the touch area shown again.
 */
using UnityEngine;

public class CookSoyBean_Scoop : Common_Item
{
    public int bubbleCount = 3;
    public Animation animationScoop;
    // Use this for initialization
    void Start() {
        originPos = transform.position;
        state = State.idle;
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("REMOVE_BUBBLE", RemoveBubble);
    }
    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("REMOVE_BUBBLE", RemoveBubble);
    }
    void RemoveBubble(NotifyEvent evt)
    {
        // With the default of 3, the third notification brings the count to 0 and finishes the
        // step.
        bubbleCount--;
        if (bubbleCount <= 0)
        {

            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_SOY", gameObject));
            state = State.idle;
            objTouch.SetActive(false);
        }
        else
        {
            state = State.idle;
            objTouch.SetActive(true);
        }
    }
    public override void TouchDown()
    {
        base.TouchDown();
        objTouch.SetActive(false);
    }
    public override void TouchUp()
    {
        base.TouchUp();
        objTouch.SetActive(true);
    }
    public override void OnHitEnter(Collider2D collision)
    {
        // Contact is ignored unless the scoop is being dragged, so a waiting scoop cannot scoop
        // again.
        if (state != State.touch)
        {
            return;
        }
        base.OnHitEnter(collision);
        transform.position = objHit.transform.position + new Vector3(0.5f, 1, 0);
        animationScoop.Play();
        objHit.GetComponent<CookSoyBean_Bubble>().Scoop();
        state = State.wait;
        Debug.Log("勺子去除泡泡音效");
        Singleton<AudioManager>.Instance.PlayEffect("捡起");
    }

}
