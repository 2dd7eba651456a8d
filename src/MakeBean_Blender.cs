/*
 * A hold-to-run blender. While held, its charge grows by elapsed time up to maxCharge. Each frame
 * it updates the charge bar, picks a shake animation from the charge fraction and advances
 * MakeBean_Progress. When not held, the charge drains three times as fast. In the back phase the
 * animation follows the charge down, and progress keeps growing while any charge remains.
 * GAME_FINISHED stops the animation and sets the disabled state.
 */
using DG.Tweening;
using UnityEngine;
using DragonBones;

public class MakeBean_Blender : Common_Item
{
    public float maxCharge = 5;
    public GameObject prefCover;
    public UnityArmatureComponent bone;
    private float curCharge = 0;
    private string curAnimationName;

    private void Start()
    {
        originPos = transform.position;
        Idle();

        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("GAME_FINISHED", Disable);
        Singleton<Tips_Touch>.Instance.ShowClick(objTouch.transform.position + Vector3.up);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("GAME_FINISHED", Disable);
    }

    private void Disable(NotifyEvent evt)
    {
        bone.animation.Stop();
        state = State.disable;
    }

    public override void TouchDown()
    {
        base.TouchDown();
        Singleton<Tips_Touch>.Instance.Close();
    }

    public override void Idle()
    {
        state = State.idle;
        bone.animation.Play("Idle1",0);
    }

    public override void FollowMouse()
    {
        curCharge += Time.deltaTime;
        // The charge is capped, so with maxCharge 5 the bar is full after 5 seconds of holding.
        curCharge = curCharge > maxCharge ? maxCharge : curCharge;
        Singleton<UI_Charge>.Instance.SetValue(curCharge, maxCharge);
        UpdateBlenderAnimation();
        Singleton<MakeBean_Progress>.Instance.AddProgress();
    }

    public override void UpdateWait()
    {
        // It drains at 3 per second, so a full charge of 5 empties in about 1.7 seconds.
        curCharge -= Time.deltaTime * 3f;
        curCharge = curCharge < 0 ? 0 : curCharge;
        Singleton<UI_Charge>.Instance.SetValue(curCharge, maxCharge);
    }

    public override void UpdateBack()
    {
        curCharge -= Time.deltaTime * 3f;
        curCharge = curCharge < 0 ? 0 : curCharge;
        Singleton<UI_Charge>.Instance.SetValue(curCharge, maxCharge);
        UpdateBlenderAnimation();

        if (curCharge > 0)
        {
            Singleton<MakeBean_Progress>.Instance.AddProgress();
        }
    }

    /// <summary>
    /// Bands of charge/maxCharge pick the animation. Above 0 and below 0.2 plays Shake1, 0.2 to
    /// below 0.6 plays Shake2, 0.6 to below 1 plays Shake3, and 0 plays Idle1. For example, 2 of 5
    /// is 0.4, which plays Shake2. At exactly 1 no branch matches, so the current animation keeps
    /// playing. curAnimationName stops the same loop from restarting every frame.
    /// </summary>
    private void UpdateBlenderAnimation()
    {
        float progress = curCharge / maxCharge;
        if (progress > 0 && progress < 0.2f && curAnimationName != "Shake1")
        {
            curAnimationName = "Shake1";
            bone.animation.Play("Shake1", 0);
        }
        else if (progress >= 0.2f && progress < 0.6f && curAnimationName != "Shake2")
        {
            curAnimationName = "Shake2";
            bone.animation.Play("Shake2", 0);
        }
        else if (progress >= 0.6f && progress < 1 && curAnimationName != "Shake3")
        {
            curAnimationName = "Shake3";
            bone.animation.Play("Shake3", 0);
        }
        else if (progress <= 0 && curAnimationName != "Idle1")
        {
            curAnimationName = "Idle1";
            bone.animation.Play("Idle1", 0);
        }
    }
}
