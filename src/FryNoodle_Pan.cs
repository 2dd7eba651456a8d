/*
 * Switches the pan's DragonBones animation on cooking notifications. OPEN_FIRE loops Cook_Noodle,
 * and CLOSE_FIRE and SETUP_NOODLE both loop Idle_Noodle. ROLL_PAN plays Turn once and then goes
 * back to Cook_Noodle. Start also starts the SushiMakeTimer and calls ShowScene.
 */
using DragonBones;
using UnityEngine;

public class FryNoodle_Pan : MonoBehaviour
{
    private UnityArmatureComponent bone;

    private void Awake()
    {
        bone = GetComponent<UnityArmatureComponent>();
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("OPEN_FIRE", Fire);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_FIRE", CloseFire);
        // SETUP_NOODLE reuses CloseFire, so it also returns the pan to its idle loop.
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("SETUP_NOODLE", CloseFire);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ROLL_PAN", RollPan);
    }

    private void Start()
    {
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("OPEN_FIRE", Fire);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_FIRE", CloseFire);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("SETUP_NOODLE", CloseFire);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ROLL_PAN", RollPan);
    }

    private void Fire(NotifyEvent evt)
    {
        // In DragonBones a play count of 0 loops the animation.
        bone.animation.Play("Cook_Noodle", 0);
    }

    private void CloseFire(NotifyEvent evt)
    {
        bone.animation.Play("Idle_Noodle", 0);
    }

    private void RollPan(NotifyEvent evt)
    {
        // Turn plays once, and its totalTime is the delay given to WaitToDoSomething before the
        // cooking loop resumes.
        DragonBones.AnimationState state = bone.animation.Play("Turn", 1);
        Singleton<WaitToDoSomething>.Instance.DoThis(state.totalTime, () =>
        {
            bone.animation.Play("Cook_Noodle", 0);
        });
    }
}
