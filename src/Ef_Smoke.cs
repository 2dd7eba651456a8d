/*
 * Plays the attached particle system on each COOK_PHASE_FINISHED notification, registering the
 * observer in Awake and removing it in OnDestroy.
 */
using UnityEngine;

public class Ef_Smoke : MonoBehaviour
{
    private ParticleSystem ps;

    private void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("COOK_PHASE_FINISHED", Play);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("COOK_PHASE_FINISHED", Play);
    }

    void Start()
    {
        ps = GetComponent<ParticleSystem>();
    }

    private void Play(NotifyEvent evt)
    {
        ps.Play();
    }
}
