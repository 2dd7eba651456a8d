/*
 * Icon that starts gray and turns white when the notification named by notifyType is posted; it
 * listens from Start until destroyed.
 */
using UnityEngine;

public class TakeFood_DestFoodIcon : MonoBehaviour
{
    public string notifyType;

    void Start ()
    {
        GetComponent<SpriteRenderer> ().color = Color.gray;
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver( notifyType, GetRightFood);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver(notifyType, GetRightFood);
    }

    void GetRightFood(NotifyEvent evt)
    {
        GetComponent<SpriteRenderer>().color = Color.white;
    }
}
