/*
 * Plays a sequence of DragonBones animations on the pineapple pan, chosen by index in
 * animationNames. OPEN_FIRE loops the current entry and CLOSE_FIRE stops it. MIX_PAN, whose sender
 * must carry a FryNoodle_Touch, scrubs the current entry to that touch's progress. When the
 * progress reaches 1, it moves on to the next entry and loops it.
 */
using DragonBones;
using UnityEngine;

public class FryPineapple_Pan : MonoBehaviour
{
    public string[] animationNames;
    private UnityArmatureComponent bone;
    private int index = 0;

    private void Start()
    {
        bone = GetComponent<UnityArmatureComponent>();
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("OPEN_FIRE", Fire);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_FIRE", CloseFire);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("MIX_PAN", PlayMix);

        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("OPEN_FIRE", Fire);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_FIRE", CloseFire);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("MIX_PAN", PlayMix);
    }

    private void PlayMix(NotifyEvent evt)
    {
        // Each MIX_PAN that arrives while an animation is playing first advances index, so the
        // scrub uses the entry after the playing one.
        if (bone.animation.isPlaying)
        {
            index += 1;
        }

        FryNoodle_Touch fryNoodle_Touch = ((GameObject)evt.Sender).GetComponent<FryNoodle_Touch>();
        float progress = fryNoodle_Touch.GetProgress();
        // Shows the frame at that fraction of the animation and holds it there.
        bone.animation.GotoAndStopByProgress(animationNames[index], progress);
        Debug.Log(animationNames[index]);
        if (progress >= 1)
        {
            Debug.Log("搅拌完毕");
            index += 1;
            bone.animation.Play(animationNames[index], 0);
        }
    }

    private void Fire(NotifyEvent evt)
    {
        bone.animation.Play(animationNames[index], 0);
    }

    private void CloseFire(NotifyEvent evt)
    {
        bone.animation.Stop();
    }
}
