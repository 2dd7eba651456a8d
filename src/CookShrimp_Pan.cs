/*
 * Switches the pan's animation with the fire: OPEN_FIRE loops cookName and CLOSE_FIRE loops
 * idleName, and both names can be set in the Inspector. objOil holds the per-phase parents that
 * shrimp pieces are moved under. Observers are added in Awake and removed in OnDestroy.
 */
using DragonBones;
using UnityEngine;

public class CookShrimp_Pan : Singleton<CookShrimp_Pan>
{

    public UnityArmatureComponent bone;
    public string cookName = "Cook";
    public string idleName = "Idle";
    public GameObject[] objOil;

    private void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("OPEN_FIRE", Cook);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_FIRE", Idle);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("OPEN_FIRE", Cook);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_FIRE", Idle);
    }

    private void Cook(NotifyEvent evt)
    {
        bone.animation.Play(cookName, 0);
    }

    private void Idle(NotifyEvent evt)
    {
        bone.animation.Play(idleName, 0);
    }
}
