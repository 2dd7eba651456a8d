/*
 * A configurable pouring bottle: when released on its target it moves to pullPos, plays its
 * animation, particle effect and audioName sound, posts postNotifyEvent after 0.8 seconds, and
 * enters the wait state.
 */
using UnityEngine;

public class FoodMake_SoyBottle : Common_Item
{
    public Animation animationSoyBottle;
    public ParticleSystem psEffect;
    public Vector2 pullPos;
    public string audioName = "加粉末";
    public string postNotifyEvent = "ADD_SOY";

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
        Singleton<AudioManager>.Instance.PlayEffect(audioName);
        Singleton<WaitToDoSomething>.Instance.DoThis(0.8f, delegate
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(postNotifyEvent, gameObject));
        });
        state = State.wait;
    }
}
