/*
 * Spawns the prefab for the selected dish. Start picks the first PrefabData whose dishName equals
 * the game data's selectDishName. Each listenNotifyEventType notification then instantiates that
 * prefab and posts postNotifyEventType.
 */
using UnityEngine;

[System.Serializable]
public class PrefabData
{
    public string dishName;
    public GameObject prefObj;
}

public class Prefab_Creator : MonoBehaviour
{
    public PrefabData[] prefabData;
    public string listenNotifyEventType;
    public string postNotifyEventType;
    private GameObject prefObj;

    private void Awake()
    {
        // Registering in Awake puts the observer in place before any object's Start runs, so
        // listenNotifyEventType must already be set in the inspector.
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver(listenNotifyEventType, CreatePrefab);
    }

    private void Start()
    {
        var gameData = Singleton<DataManager>.Instance.GetGameData();
        foreach (var data in prefabData)
        {
            // If no entry matches, prefObj stays null.
            if(data.dishName == gameData.selectDishName)
            {
                prefObj = data.prefObj;
                break;
            }
        }
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver(listenNotifyEventType, CreatePrefab);
    }

    private void CreatePrefab(NotifyEvent evt)
    {
        Instantiate(prefObj);
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(postNotifyEventType, gameObject));
    }
}
