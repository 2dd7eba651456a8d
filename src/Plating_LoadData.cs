/*
 * Instantiates the prefab of the first platingData entry whose dishName matches the selected dish,
 * then posts the configured notification. It then starts the sushi timer and reveals the scene.
 */
using UnityEngine;
/// <summary>
/// 盛盘需要装载的预制体数据
/// </summary>
[System.Serializable]
public class PlatingDishData
{
	public string dishName;
	public GameObject prefObj;
}
/// <summary>
/// 在盛盘游戏中装载数据
/// </summary>
public class Plating_LoadData : MonoBehaviour
{
	/// <summary>
	///  完成加载游戏内容后，发送消息的名称
	/// </summary>
	public string postNotifyEventType;
	public PlatingDishData[] platingData;
	void Start ()
	{
		GameData gameData = Singleton<DataManager>.Instance.GetGameData ();
		bool hasLoadedDish = false;
		foreach (var item in platingData) {
			if (item.dishName == gameData.selectDishName) {
				GameObject obj = Instantiate (item.prefObj);
				Debug.Log ("创建预制体" + obj.name);
				hasLoadedDish = true;
				break;
			}
		}
		// Nothing is posted when no entry matches or when the event type is null or empty. The
		// timer and scene reveal still run in those cases.
		if (hasLoadedDish && postNotifyEventType != null && postNotifyEventType != string.Empty) {
			ChineseFoodNotificationCenter.GetInstance ().PostNotification (new NotifyEvent (postNotifyEventType, gameObject));
		}
		Singleton<SushiMakeTimer>.Instance.StartTimer();
		Singleton<SceneLoader>.Instance.ShowScene();
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
