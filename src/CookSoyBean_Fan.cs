/*
 * A fan the player can drag only up and down, and holding it turns it on. TouchDown loops "On",
 * starts the looping fan sound and posts FAN_ON. FollowMouse keeps x fixed and clamps y between
 * minY and maxY. TouchUp returns it to "Idle", posts FAN_OFF and stops the sound. Any ADD_SOY
 * notification destroys the fan, and OnDestroy unregisters it and stops the sound.
 */
using DragonBones;
using UnityEngine;

public class CookSoyBean_Fan : Common_Item {

    public UnityArmatureComponent bone;
    public float minY;
    public float maxY;
    // Use this for initialization
    void Start () {
        originPos = transform.position;
        state = State.idle;
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ADD_SOY", Destory);
        Tips_Touch.Instance.ShowClick(objTouch.transform.position);

    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ADD_SOY", Destory);
        Debug.Log("停止风扇音效");
        AudioManager.Instance.StopEffect("风扇");
    }

    private void Destory(NotifyEvent evt)
    {
        DestroyObject(gameObject);
    }

    public override void TouchDown()
    {
        base.TouchDown();
        bone.animation.Play("On", 0);
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("FAN_ON", gameObject));
        Tips_Touch.Instance.Close();

        Debug.Log("风扇音效");
        AudioManager.Instance.PlayEffect("风扇", true);
    }

    public override void FollowMouse()
    {
        Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        Vector2 newPos = transform.position;
        // y follows the pointer minus dis.y while x stays put. With minY -3, a pointer result of
        // -4 is held at -3.
        newPos.y = pos.y - dis.y;
        newPos.y = newPos.y < minY ? minY : newPos.y;
        newPos.y = newPos.y > maxY ? maxY : newPos.y;
        transform.position = newPos;
    }

    public override void TouchUp()
    {

        // originPos is set to the release point, and the idle state lets the fan be grabbed again.
        originPos = transform.position;
        bone.animation.Play("Idle", 0);
        state = State.idle;

        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("FAN_OFF", gameObject));

        Debug.Log("停止风扇音效");
        AudioManager.Instance.StopEffect("风扇");
    }

}
