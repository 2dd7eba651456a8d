/*
 * Drives a flame particle system from notifications. OPEN_FIRE plays it and CLOSE_FIRE stops it.
 * ADD_FIRE and REDUCE_FIRE widen or narrow its emission shape by 0.5 per event and play a sound.
 * Observers are added in Awake and removed in OnDestroy.
 */
using DG.Tweening;
using UnityEngine;

public class FryNoodle_OpenFire : MonoBehaviour
{
    /// <summary>
    /// ShapeModule is a struct that writes through to its particle system, so changing radius on
    /// this cached copy still changes the emitted flame.
    /// </summary>
    private ParticleSystem.ShapeModule shapeModule;

    private void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("OPEN_FIRE", OpenFire);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_FIRE", CloseFire);

        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ADD_FIRE", AddFire);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("REDUCE_FIRE", RecudeFire);

        shapeModule = GetComponent<ParticleSystem>().shape;
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("OPEN_FIRE", OpenFire);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_FIRE", CloseFire);

        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ADD_FIRE", AddFire);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("REDUCE_FIRE", RecudeFire);
    }

    private void OpenFire(NotifyEvent evt)
    {
        GetComponent<ParticleSystem>().Play();
    }
    private void CloseFire(NotifyEvent evt)
    {
        GetComponent<ParticleSystem>().Stop();
    }
    private void AddFire(NotifyEvent evt)
    {
        // The radius has no bounds here. For example, a radius of 1 becomes 1.5 after one ADD_FIRE
        // and returns to 1 after a following REDUCE_FIRE.
        shapeModule.radius += 0.5f;

        Debug.Log("加减火音效");
        Singleton<AudioManager>.Instance.PlayEffect("加火减火", false);
    }
    private void RecudeFire(NotifyEvent evt)
    {
        shapeModule.radius -= 0.5f;

        Debug.Log("加火减音效");
        Singleton<AudioManager>.Instance.PlayEffect("加火减火", false);
    }
}
