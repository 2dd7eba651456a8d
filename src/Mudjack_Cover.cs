/*
 * A singleton that steps the cover through animationNames. Start plays the first entry, and each
 * ADD_WEIGHTS plays the next one and starts every water particle system. After the last entry
 * plays, it posts GAME_FINISHED. SHOW_POS and CLOSE_POS turn every renderer in spriteRenderers on
 * or off.
 */
using DG.Tweening;
using UnityEngine;

public class Mudjack_Cover : Singleton<Mudjack_Cover>
{
    public Animation animationCover;
    public string[] animationNames;
    public ParticleSystem[] psWater;

    public SpriteRenderer[] spriteRenderers;
    private int index=0;

    private void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ADD_WEIGHTS", Mud);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("SHOW_POS", ShowPos);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_POS", ClosePos);
    }

    private void Start()
    {
        Mud();
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ADD_WEIGHTS", Mud);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("SHOW_POS", ShowPos);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_POS", ClosePos);
    }

    private void ShowPos(NotifyEvent evt)
    {
        foreach (var sr in spriteRenderers)
        {
            sr.enabled = true;
        }
    }

    private void ClosePos(NotifyEvent evt)
    {
        foreach (var sr in spriteRenderers)
        {
            sr.enabled = false;
        }
    }

    private void Mud(NotifyEvent evt)
    {
        Mud();

        foreach (var ps in psWater)
        {
            ps.Play();
        }
    }

    /// <summary>
    /// index counts the entries played so far. With 3 names, Start plays entry 0, and the first two
    /// ADD_WEIGHTS play entries 1 and 2. The second of those brings index to 3 and posts
    /// GAME_FINISHED.
    /// </summary>
    private void Mud()
    {
        animationCover.Play(animationNames[index]);
        index += 1;
        if (index >= animationNames.Length)
        {
            Debug.Log("压浆完毕");
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("GAME_FINISHED", gameObject));
        }
    }
}
