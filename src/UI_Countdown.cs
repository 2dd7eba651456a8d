/*
 * While running, turns an arrow once around a dial over countdownTime seconds, and pauses itself
 * when the time is used up.
 */
using UnityEngine;

public class UI_Countdown : Singleton<UI_Countdown>
{
	public GameObject arrow;

	public float countdownTime = 10;

	private float curTime;

	public float offsetAngle = 90;

	private enum State
	{
		pause,
		running,
		stop,
	}

	private State state = State.stop;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		switch (state)
		{
			case State.running:
				UpdateRun();
				break;
		}
	}

	private void UpdateRun()
	{
		curTime += Time.deltaTime;
		curTime = curTime > countdownTime ? countdownTime : curTime;
		// With offsetAngle at 90 the arrow starts at z 90 and turns clockwise. For example, 5 of
		// 10 s gives nowAngle 90, which is a z rotation of -90.
		float nowAngle = curTime / countdownTime * 360 - offsetAngle;
		arrow.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-nowAngle));
		if (curTime >= countdownTime)
		{
			Debug.Log("时间到了");
			// Only Stop resets curTime, so calling Run after this ends again at once.
			state = State.pause;
		}
	}

	public void Run()
	{
		state = State.running;
	}

	public void Stop()
	{
		curTime = 0;
		state = State.stop;
	}

	public void Pause()
	{
		state = State.pause;
	}
}
