/*
 * A scoop that, when released on its hit target, snaps to the target plus offset, plays Drop once
 * and posts ADD_SOY after the animation's totalTime, passed to WaitToDoSomething.
 */
using DragonBones;
using UnityEngine;

public class FryPineapple_Scoop : Common_Item
{
    public UnityArmatureComponent bone;
    public ParticleSystem ps;
    public Vector2 offset;

    private void Start()
    {
        originPos = transform.position;
        state = State.idle;
    }

    public override void TouchUpOnHit()
    {
        var dropState=bone.animation.Play("Drop",1);
        transform.position = (Vector2)objHit.transform.position + offset;
        state = State.wait;
        Singleton<WaitToDoSomething>.Instance.DoThis(dropState.totalTime, () =>
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_SOY", gameObject));
        });
    }
}
