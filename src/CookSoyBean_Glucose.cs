/*
 * A draggable bottle that, when released on its target, moves to pullPos, plays its animation,
 * particle effect and sound, and after 0.8 seconds posts ADD_JELLY and then ADD_SOY.
 */
using UnityEngine;

public class CookSoyBean_Glucose : Common_Item
{
    public Animation animationSoyBottle;
    public ParticleSystem psEffect;
    public Vector2 pullPos;

    void Start()
    {
        originPos = transform.position;
        state = State.idle;
    }

    public override void TouchDown()
    {
        
        base.TouchDown();
    }

    public override void TouchUpOnHit()
    {
        transform.position = pullPos;
        animationSoyBottle.Play();
        psEffect.Play();
        Singleton<AudioManager>.Instance.PlayEffect("加粉末");
        // Both events are posted in the same delayed callback, so the pan's fade-in and the next
        // soy phase start together.
        Singleton<WaitToDoSomething>.Instance.DoThis(0.8f, delegate
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_JELLY", gameObject));
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_SOY", gameObject));
        });
        state = State.wait;
    }
}
