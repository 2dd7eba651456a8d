/*
 * A draggable ornament built on Common_Item. It shows a random sprite, draws above its neighbours
 * while held, and posts configured events on touch down and up. After TouchUpOnHit sets the wait
 * state, UpdateWait glides it onto objHit at 5 units per second. On arrival it posts the setup
 * event, plays its animation, destroys the target, disables the touch collider, plays a sound
 * chosen by its own name and closes its hint.
 */
using UnityEngine;

public class Plating_Ornament : Common_Item
{
	/// <summary>
	/// 按下去发送事件类型
	/// </summary>
	public string touchDownEventType;
	/// <summary>
	/// 抬起发送事件类型
	/// </summary>
	public string touchUpEventType;
	/// <summary>
	/// 摆放完成发送事件类型
	/// </summary>
	public string setupEventType;
	public SpriteRenderer sr;
	public Animation animationSetup;
	public Sprite[] spOrnaments;
	/// <summary>
	/// Sorting order from Start. It is raised by 2 while held and restored on release over a hit
	/// and when setup completes.
	/// </summary>
	private int originOrder;
	private void Start ()
	{
		originPos = transform.position;
		int i = Random.Range (0, spOrnaments.Length);
		sr.sprite = spOrnaments [i];
		originOrder = sr.sortingOrder;
		// Posts touchUpEventType once at startup, before any touch.
		TouchUp ();
		// The hint is keyed by gameObject.name, and the same name closes it at the end of
		// UpdateWait.
		Singleton<Tips_Touch>.Instance.ShowClicksOnPos (transform.position, Vector2.up,gameObject.name);
	}
	public override void TouchDown ()
	{
		base.TouchDown ();
		sr.sortingOrder = originOrder + 2;
		ChineseFoodNotificationCenter.GetInstance ().PostNotification (new NotifyEvent (touchDownEventType, gameObject));
	}
	public override void TouchUp ()
	{
		base.TouchUp ();
		ChineseFoodNotificationCenter.GetInstance ().PostNotification (new NotifyEvent (touchUpEventType, gameObject));
	}
	public override void TouchUpOnHit ()
	{
		sr.sortingOrder = originOrder;
		state = State.wait;
	}

	public override void UpdateWait ()
	{
		Vector2 curPos = transform.position;
		Vector2 objHitPos = objHit.transform.position;
		transform.position = Vector2.MoveTowards (curPos, objHitPos, Time.deltaTime * 5f);
		// Uses the position from before this frame's move, so completion fires on the frame after
		// the ornament reaches objHit.
		if ((curPos - objHitPos).magnitude <= 0.01f) {
			Debug.Log ("摆好" + gameObject.name);
			ChineseFoodNotificationCenter.GetInstance ().PostNotification (new NotifyEvent (setupEventType, gameObject));
			state = State.other;
			animationSetup.Play ();
			DestroyObject (objHit);
			// The touch-up event is posted again after setup, so listeners see the same release
			// signal as a normal drop.
			ChineseFoodNotificationCenter.GetInstance ().PostNotification (new NotifyEvent (touchUpEventType, gameObject));
			objTouch.GetComponent<Collider2D> ().enabled = false;
			sr.sortingOrder = originOrder;

			if (gameObject.name == "装饰" || gameObject.name == "装饰 (1)")
			{
				Singleton<AudioManager>.Instance.PlayEffect("摆放装饰", false);
			}else{
				Singleton<AudioManager>.Instance.PlayEffect("摆放菜品", false);

			}

			Singleton<Tips_Touch>.Instance.CloseOneTip(gameObject.name);

		}
	}
}
