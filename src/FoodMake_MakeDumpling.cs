/*
 * A hold-to-pinch dumpling step that starts on WRAP_DUMPLING_COMPLETED. Holding adds elapsed time
 * to curCharge while the camera zooms toward 0.9; releasing early restores the camera, and the
 * charge then drains back toward zero while idle. When the charge reaches maxCharge, the current
 * phase's animation plays, the phase counter advances and the item waits for the animation to
 * complete. Completion either points the finger hint at the next phase's touch object or, after
 * the last phase, plays Complete, closes the hint, and one second later posts LIGHT_ICON and
 * destroys the object.
 */
using DragonBones;
using System;
using UnityEngine;

[Serializable]
public class MakeDumplingPhaseData
{
    public GameObject objTouch;
    public string animationName;
}
public class FoodMake_MakeDumpling : Common_Item
{
    public GameObject objMakePos;
    public UnityArmatureComponent boneFood;
    public int makeTimes;
    public float maxCharge;
    public MakeDumplingPhaseData[] phaseData;
    public float curCharge;

    void Start()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("WRAP_DUMPLING_COMPLETED", Ready);
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("WRAP_DUMPLING_COMPLETED", Ready);
    }
    public void Ready(NotifyEvent evt)
    {
        objMakePos.SetActive(true);
        makeTimes = 0;
        curCharge = 0;
        state = State.idle;
        // The touch target comes from the phase data, so each phase can be grabbed at a different
        // spot.
        objTouch = phaseData[makeTimes].objTouch;
        Singleton<Tips_Touch>.Instance.ShowStaticFinger(phaseData[makeTimes].objTouch.transform.position, new Vector2(1, -0.5f), 0);
        Singleton<UI_Charge>.Instance.SetValue(curCharge, maxCharge);

    }

    public override void UpdateIdle()
    {
        base.UpdateIdle();
        // While idle, the charge drains at one unit per second and is kept at or above zero.
        curCharge -= Time.deltaTime;
        curCharge = curCharge < 0 ? 0 : curCharge;
        Singleton<UI_Charge>.Instance.SetValue(curCharge, maxCharge);
    }

    public override void TouchDown()
    {

        Singleton<CameraScale>.Instance.SetDestScale(0.9f,maxCharge);
        state = State.touch;
    }

    public override void UpdateTouch()
    {
        curCharge += Time.deltaTime;
        // With maxCharge 2, about two seconds of continuous holding completes one pinch; the
        // counter is raised after the animation is chosen, so the completion handler sees the next
        // phase index.
        if (maxCharge <= curCharge)
        {
            curCharge = 0;
            boneFood.animation.Play(phaseData[makeTimes].animationName, 1);
            makeTimes++;
            boneFood.AddEventListener(EventObject.COMPLETE, MakeOnceDumpling);
            Singleton<CameraScale>.Instance.RecoverScale();
            state = State.wait;
            Singleton<AudioManager>.Instance.PlayEffect("摆1");
        }
        else if (Input.GetMouseButtonUp(0))
        {
            Singleton<CameraScale>.Instance.RecoverScale();
            state = State.idle;
        }
        Singleton<UI_Charge>.Instance.SetValue(curCharge, maxCharge);
    }

    void MakeOnceDumpling(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                boneFood.RemoveEventListener(EventObject.COMPLETE, MakeOnceDumpling);
                if (makeTimes >= phaseData.Length)
                {
                    Debug.Log("饺子制作完毕");
                    objMakePos.SetActive(false);
                    boneFood.animation.Play("Complete", 1);
                    Singleton<Tips_Touch>.Instance.Close();
                    Singleton<WaitToDoSomething>.Instance.DoThis(1, delegate
                    {
                        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("LIGHT_ICON", gameObject));
                        DestroyObject(gameObject);
                    });
                }
                else
                {
                    Debug.Log("等待继续捏饺子");
                    state = State.idle;
                    objTouch = phaseData[makeTimes].objTouch;
                    Singleton<Tips_Touch>.Instance.ShowStaticFinger(phaseData[makeTimes].objTouch.transform.position, new Vector2(1, -0.5f), 0);
                }
                break;
        }
    }
}
