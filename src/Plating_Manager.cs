/*
 * Tracks how many ornaments remain to place for the selected dish. Start reads the count from the
 * matching entry and listens for SETUP_ORNAMENT; each event decrements it, and GAME_FINISHED is
 * posted once it reaches zero.
 */
using UnityEngine;
/// <summary>
/// 盛盘食物数量页面
/// </summary>
[System.Serializable]
public class PlatingCountData
{
	public string dishName;
	public int count;
}
/// <summary>
/// 盛盘控制器
/// </summary>
public class Plating_Manager : MonoBehaviour
{
	/// <summary>
	/// 需要摆放的菜碟
	/// </summary>
	public PlatingCountData[] platingData;
	/// <summary>
	/// 需要摆放食物的数量
	/// </summary>
	private int count;


	void Start ()
	{

		ChineseFoodNotificationCenter.GetInstance ().RegisterObserver 
		("SETUP_ORNAMENT", SetupOrnament);
		GameData gameData = Singleton<DataManager>.Instance.GetGameData ();
		foreach (var item in platingData) {
			if (item.dishName == gameData.selectDishName) {
				count = item.count;
				break;
			}
		}
	}

	void OnDestroy ()
	{
		ChineseFoodNotificationCenter.GetInstance ().RemoveObserver ("SETUP_ORNAMENT", SetupOrnament);
	}

	void SetupOrnament (NotifyEvent evt)
	{
		count--;
		// With a count of 3, the third event posts the notification. With no matching entry the
		// count stays 0, so the first event finishes the game; any later event posts again.
		if (count <= 0) {
			ChineseFoodNotificationCenter.GetInstance ().PostNotification (new NotifyEvent ("GAME_FINISHED", gameObject));
		}
	}
}
