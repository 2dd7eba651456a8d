/*
 * A knife the player drags only vertically, clamped between minY and maxY, to cut the food moving
 * past it. Start shows a finger hint, starts the make timer and shows the scene, and the first
 * touch closes the hint. CUT_FOOD_CUTTING plays the knife's cut animation and sound, and
 * GAME_FINISHED puts the knife into the disable state.
 */
using DragonBones;
using UnityEngine;

public class CutFood_KnifeController : Common_Item
{
    public float minY;
    public float maxY;
    public UnityArmatureComponent bone;
    // Use this for initialization
    void Start()
    {
        state = State.idle;
        originPos = new Vector2(0,2.5f);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CUT_FOOD_CUTTING", Cut);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("GAME_FINISHED", Disable);
        Singleton<Finger_Tips>.Instance.ShowFinger(new Vector2(1, 2.5f), new Vector2(1, -4), 1.5f, true);
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CUT_FOOD_CUTTING", Cut);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("GAME_FINISHED", Disable);

    }
    void Cut(NotifyEvent evt)
    {
        bone.animation.Play("Cut", 1);
        Singleton<AudioManager>.Instance.PlayEffect("切");
    }
    void Disable(NotifyEvent evt)
    {
        state = State.disable;
    }

    public override void TouchDown()
    {
        base.TouchDown();
        Singleton<Finger_Tips>.Instance.CloseFinger();
    }

    public override void FollowMouse()
    {
        var pos = (Vector2)transform.position;
        // The pointer's world y minus dis.y sets the height, and x is left as it is, so the knife
        // moves only vertically.
        pos.y = Camera.main.ScreenToWorldPoint(Input.mousePosition).y - dis.y;
        pos.y = pos.y < minY ? minY : pos.y;
        pos.y = pos.y > maxY ? maxY : pos.y;
        transform.position = pos;
    }

    public override void TouchUp()
    {
        // On release the knife stays where it was dropped, because that spot becomes the new
        // origin, and the base release behaviour is not called.
        originPos = transform.position;
        state = State.idle;
    }

}
