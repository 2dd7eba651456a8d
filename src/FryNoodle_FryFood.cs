/*
 * Food drawn in the pan that fades in with the shared cooking progress. It starts fully
 * transparent, and each frame its material alpha is set from CookDumpling_WorkProgress. ROLL_PAN
 * plays a roll animation and sound, and CLOSE_FIRE stops the armature animation. Both observers
 * are removed when the component is disabled.
 */
using DragonBones;
using UnityEngine;

public class FryNoodle_FryFood : MonoBehaviour
{
    public MeshRenderer mr;
    public UnityArmatureComponent bone;
    public UnityEngine.Animation animationRoll;
    public bool control = true;

    private void Start()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ROLL_PAN", RollFood);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_FIRE", Idle);

        // When control is set, the slot whose name matches the renderer's object gets a
        // displayController value and display index 0.
        if (control)
        {
            bone.armature.GetSlot(mr.name).displayController = "不受控制";
            bone.armature.GetSlot(mr.name).displayIndex = 0;
        }

        mr.material.color = new Color(1, 1, 1, 0);
    }

    private void OnDisable()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ROLL_PAN", RollFood);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_FIRE", Idle);
    }

    private void Update()
    {
        var color = mr.material.color;
        color.a = Singleton<CookDumpling_WorkProgress>.Instance.GetProgress();
        mr.material.color = color;
    }

    private void RollFood(NotifyEvent evt)
    {
        // A roll request that arrives while the roll is still playing is ignored, so repeated
        // ROLL_PAN posts neither restart it nor replay the sound.
        if (animationRoll.isPlaying)
        {
            return;
        }

        animationRoll.Play();
        Debug.Log("面翻锅音效");
        Singleton<AudioManager>.Instance.PlayEffect("翻锅", false);
    }

    private void Idle(NotifyEvent evt)
    {
        bone.animation.Stop();
    }
}
