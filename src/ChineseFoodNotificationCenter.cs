/*
 * Hands out one shared ChineseFoodNotificationCenter, which is created on the first GetInstance
 * call.
 */
using UnityEngine;

public class ChineseFoodNotificationCenter : NotificationCenter
{
    static ChineseFoodNotificationCenter instance;

    public static ChineseFoodNotificationCenter GetInstance()
    {
        if (instance == null)
            instance = new ChineseFoodNotificationCenter();
        return instance;
    }
}
