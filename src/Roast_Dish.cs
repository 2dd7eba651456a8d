/*
 * Lets the player push a dish upward by dragging. When the accumulated upward drag reaches
 * maxMoveDis, it posts SETUP_PINEAPPLE and disables its touch collider. originPos, state and
 * objTouch come from Common_Item.
 */
using UnityEngine;

public class Roast_Dish : Common_Item
{
    #region Property
    public float maxMoveDis;

    private Vector2 startPos;
    private float curMoveDis;
    #endregion
    void Start()
    {
        originPos = transform.position;
        state = State.idle;
        Singleton<Tips_Touch>.Instance.Show(objTouch.transform.position, MoveType.up);
    }
    public override void TouchDown()
    {
        base.TouchDown();
        startPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }
    /// <summary>
    /// The offset is pointer movement since the last sample; only upward motion moves the dish or
    /// counts.
    /// </summary>
    public override void UpdateTouch()
    {
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        var offset = pos - startPos;
        Vector2 curPos = transform.position;
        if (offset.y > 0)
        {
            curMoveDis += Mathf.Abs(offset.y);
            curPos.y += Mathf.Abs(offset.y);
            // Caps the height at origin plus maxMoveDis; for example, with origin 0 and max 2, a y
            // of 2.3 becomes 2.
            curPos.y = curPos.y > originPos.y + maxMoveDis ? originPos.y + maxMoveDis : curPos.y;
            transform.position = curPos;
            if (curMoveDis >= maxMoveDis)
            {
                Debug.Log("放好");
                Singleton<Tips_Touch>.Instance.Close();
                Singleton<AudioManager>.Instance.PlayEffect("摆1");
                ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("SETUP_PINEAPPLE", gameObject));
                state = State.wait;
                objTouch.GetComponent<Collider2D>().enabled = false;
            }
        }
        startPos = pos;
        // Returns to idle only from touch, so the wait state set on completion is kept.
        if (Input.GetMouseButtonUp(0) && state == State.touch)
        {
            state = State.idle;
        }
    }
}
