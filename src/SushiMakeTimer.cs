/*
 * Counts elapsed preparation time upward while it is started and shows it as MM:SS in a UI text.
 * RecordTime passes the elapsed and allotted times to DataManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class SushiMakeTimer : Singleton<SushiMakeTimer>
{
	public float allTime = 60;

	public Text textTime;

	private float curTime;

	private bool IsStart;

	// Use this for initialization
	private void Start() {

	}
	
	// Update is called once per frame
	private void Update () {
		if (!IsStart)
		{
			return;
		}

		curTime += Time.deltaTime;

		if (curTime <= 0)
		{
			curTime = 0;
		}

		// Splits the whole seconds into digits. For example, 125.7 s gives min 2 and second 5,
		// which is shown as 02:05.
		int min = ((int)curTime) / 60;
		int min_10 = min / 10;
		int second = ((int)curTime) - min * 60;
		int second_10 = second / 10;

		min -= min_10 * 10;
		second -= second_10 * 10;
		textTime.text = min_10 + "" + min + ":" + second_10 + "" + second;
	}

	public void StartTimer()
	{
		IsStart = true;
	}

	public void StopTimer()
	{
		IsStart = false;
		// Unlike PauseTimer, this also resets the elapsed time to zero.
		curTime = 0;
	}

	public void PauseTimer()
	{
		IsStart = false;
	}

	public void RecordTime()
	{
		Singleton<DataManager>.Instance.SaveMakeTimeAndAllTime(curTime,allTime);
	}
}
