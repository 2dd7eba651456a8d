/*
 * A tap-to-cut item: each touch plays the current phase's food and knife animations and particle
 * effect, and the item moves to the next phase after that phase's cutTimes taps. The knife also
 * rocks by 5 degrees per tap. Once every phase is done it waits and posts GAME_FINISHED, and
 * releasing the mouse button returns it to idle.
 */
using System;
using DragonBones;
using UnityEngine;

[Serializable]
public class CutFoodPhase
{
    public string foodAnimationName;
    public string knifeAnimationName;
    public int cutTimes;
    public ParticleSystem effect;
}
public class FoodMake_CutFood : Common_Item {
    public CutFoodPhase[] cutFoodPhases;
    public UnityArmatureComponent boneFood;
    public UnityArmatureComponent boneKnife;
    private int curPhaseIndex;
    private int curPhaseCutTimes;
    private int cutDirection = -1;

    // Use this for initialization
    void Start () {
		state = State.idle;
    }

    public override void TouchDown()
    {
        if (cutFoodPhases.Length <= 0)
        {
            Debug.Log("切食物数据为空!");
            return;
        }
        Singleton<AudioManager>.Instance.PlayEffect("切");
        var data = cutFoodPhases[curPhaseIndex];
        boneFood.animation.Play(data.foodAnimationName,1);
        boneKnife.animation.Play(data.knifeAnimationName,1);
        data.effect.Play();
        curPhaseCutTimes++;
        if (curPhaseCutTimes >= data.cutTimes)
        {
            curPhaseIndex++;
            curPhaseCutTimes = 0;
        }
        var curEuler = boneKnife.transform.eulerAngles;
        // The direction flips when the angle is at or below 0 or at or above 40: starting at 0
        // with -1, the first tap flips it to +1 and tilts to 5, and taps keep tilting up to 40
        // before it swings back down.
        cutDirection *= curEuler.z <= 0 || curEuler.z >= 40 ? -1 : 1;
        curEuler.z += cutDirection * 5;
        boneKnife.transform.eulerAngles = curEuler;
        if (curPhaseIndex >= cutFoodPhases.Length)
        {
            Debug.Log("完成" + gameObject.name);
            state = State.wait;
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("GAME_FINISHED", gameObject));
        }
    }

    public override void UpdateTouch()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Idle();
        }
    }
}
