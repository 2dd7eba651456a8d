/*
 * Tracks cutting progress with a row of icons that start gray and are lit one at a time by
 * LIGHT_ICON. After lighting one, it counts the non-gray icons and posts postNotifyEventType when
 * all are lit, or postEachPhaseEvent otherwise, and it plays a sound in both cases.
 */
using UnityEngine;

public class CutFood_CutProgress : MonoBehaviour
{
    public string postEachPhaseEvent;
    public string postNotifyEventType;
    public SpriteRenderer[] sr;

    void Start()
    {
        for (int i = 0; i < sr.Length; i++)
        {
            sr[i].color = Color.gray;
        }
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("LIGHT_ICON", LightIcon);
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("LIGHT_ICON", LightIcon);
    }

    void LightIcon(NotifyEvent evt)
    {
        // The first gray icon in array order is lit; with 3 icons, the third LIGHT_ICON makes the
        // count 3 and posts the completion event, and any further call posts it again.
        int count = 0;
        for (int i = 0; i < sr.Length; i++)
        {
            if (sr[i].color == Color.gray)
            {
                sr[i].color = Color.white;
                break;
            }
        }
        for (int i = 0; i < sr.Length; i++)
        {
            if (sr[i].color != Color.gray)
            {
                count++;
            }
        }
        Singleton<AudioManager>.Instance.PlayEffect("闪亮1");
        if (count >= sr.Length)
        {
            Debug.Log("完成");
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(postNotifyEventType, gameObject));
        }
        else
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(postEachPhaseEvent, gameObject));
        }
    }
}
