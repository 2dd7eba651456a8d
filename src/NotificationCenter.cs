/*
 * Passes named notifications from any sender to the observers registered for that name. A post
 * calls the observers that were registered when it began and are still registered when their turn
 * comes, so a handler may register or remove observers, or create objects that do, while it runs.
 */
using System.Collections.Generic;

public delegate void OnNotificationDelegate(NotifyEvent evt);

public class NotifyEvent
{
    public string Type { get; private set; }
    public object Sender { get; private set; }

    public NotifyEvent(string type, object sender)
    {
        Type = type;
        Sender = sender;
    }
}

public class NotificationCenter
{
    // An unset name in a scene is an empty string, so null is kept under "".
    private Dictionary<string, List<OnNotificationDelegate>> observers = new Dictionary<string, List<OnNotificationDelegate>>();

    public void RegisterObserver(string type, OnNotificationDelegate handler)
    {
        List<OnNotificationDelegate> list;
        if (!observers.TryGetValue(type ?? "", out list))
        {
            list = new List<OnNotificationDelegate>();
            observers[type ?? ""] = list;
        }
        list.Add(handler);
    }

    public void RemoveObserver(string type, OnNotificationDelegate handler)
    {
        List<OnNotificationDelegate> list;
        if (observers.TryGetValue(type ?? "", out list))
        {
            list.Remove(handler);
        }
    }

    public void PostNotification(NotifyEvent evt)
    {
        List<OnNotificationDelegate> list;
        if (!observers.TryGetValue(evt.Type ?? "", out list))
        {
            return;
        }
        foreach (OnNotificationDelegate handler in list.ToArray())
        {
            if (list.Contains(handler))
            {
                handler(evt);
            }
        }
    }

    public void RemoveAllObservers()
    {
        observers.Clear();
    }
}
