/*
 * Shows or hides its GameObject when the configured show or close event is posted. Observers are
 * registered in Awake and removed in OnDestroy, so no callback outlives the object.
 */
using UnityEngine;

/// <summary>
/// 根据事件显示或隐藏
/// </summary>
public class Plating_Line : MonoBehaviour
{
	public string showEventType;
	public string closeEventType;
	void Awake ()
	{
		ChineseFoodNotificationCenter.GetInstance ().RegisterObserver (showEventType, Show);
		ChineseFoodNotificationCenter.GetInstance ().RegisterObserver (closeEventType, Close);
	}

	void OnDestroy ()
	{
		ChineseFoodNotificationCenter.GetInstance ().RemoveObserver (showEventType, Show);
		ChineseFoodNotificationCenter.GetInstance ().RemoveObserver (closeEventType, Close);
	}

	void Show (NotifyEvent evt)
	{
		gameObject.SetActive (true);
	}

	void Close (NotifyEvent evt)
	{
		gameObject.SetActive (false);
	}
}
