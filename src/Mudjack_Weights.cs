/*
 * A weight meant for objDest. Touching it posts SHOW_POS and lifts its sorting order by 2. A
 * release that misses posts CLOSE_POS and leaves it one above normal. A release on objDest posts
 * CLOSE_POS and switches to wait. In wait it moves to objDest at 5 units per second, then parents
 * itself there, posts postEvent and plays a sound.
 */
using UnityEngine;

public class Mudjack_Weights : Common_Item
{
    public GameObject objDest;
    public string postEvent ="ADD_WEIGHTS";
    private int normalOrder;

    private void Start()
    {
        originPos = transform.position;
        state = State.idle;
        normalOrder = GetComponent<SpriteRenderer>().sortingOrder;
    }

    public override void TouchDown()
    {
        base.TouchDown();

        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("SHOW_POS", gameObject));
        GetComponent<SpriteRenderer>().sortingOrder = normalOrder+2;
    }

    public override void TouchUpOnHit()
    {
        state = State.wait;
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("CLOSE_POS", gameObject));

        GetComponent<SpriteRenderer>().sortingOrder = normalOrder;
    }

    public override void TouchUp()
    {
        base.TouchUp();

        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("CLOSE_POS", gameObject));
        GetComponent<SpriteRenderer>().sortingOrder = normalOrder + 1;
    }

    public override void UpdateWait()
    {
        Vector2 startPos = transform.position;
        Vector2 endPos = objDest.transform.position;
        transform.position = Vector2.MoveTowards(startPos, endPos, Time.deltaTime * 5);
        if ((startPos - endPos).magnitude <= 0.01f)
        {
            // Parenting with world position kept and then zeroing localPosition pins it exactly
            // onto objDest. Setting state to other moves it out of wait.
            transform.SetParent(objDest.transform,true);
            transform.localPosition = Vector3.zero;
            state = State.other;
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(postEvent, gameObject));
            Singleton<AudioManager>.Instance.PlayEffect("摆1",false);
        }
    }

    public override void OnHitEnter(Collider2D collision)
    {
        // Only objDest is recorded as objHit; any other collider is ignored.
        if(collision.gameObject == objDest)
        {
            objHit = collision.gameObject;
        }
    }
}
