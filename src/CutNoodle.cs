/*
 * Runs a noodle-making minigame as a state machine driven by Update. After a 0.5 s delay a noodle
 * is spawned and stretched until the player releases the mouse past a length threshold. That
 * release plays the DragonBones cut animation. When that animation completes, the noodle is
 * swapped for a cut prefab at objParent, and after another 0.5 s it flies into the current
 * container. Each arrival advances curPhase and either starts the next noodle or posts
 * GAME_FINISHED after the last container.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CutNoodle : MonoBehaviour
{
	/// <summary>
	/// 预制体面条
	/// </summary>
	public GameObject prefNoodle;
	/// <summary>
	/// 预制体切面
	/// </summary>
	public GameObject prefCutNoodle;
	public SpriteRenderer spriteRenderer;
	/// <summary>
	/// 面条序列
	/// </summary>
	public DragonBones.UnityArmatureComponent mechine;
	/// <summary>
	/// 切面截止位置
	/// </summary>
	public GameObject objParent;
	/// <summary>
	/// 容器
	/// </summary>
	public GameObject[] objContainers;
	/// <summary>
	/// 当前需要的容器阶段
	/// </summary>
	private int curPhase;
	/// <summary>
	/// 面条
	/// </summary>
	private GameObject objNoodle;
	/// <summary>
	/// 切割面条的状态
	/// </summary>
	private CutNoodleState cutNoodleState;
	/// <summary>
	/// Distance from objParent to the current container, captured when the cut animation completes;
	/// UpdateCutting divides by it to get the shrink weight.
	/// </summary>
	private Vector2 originDis = Vector2.zero;
	void Start ()
	{
		// Only completions of the "cut" animation act; see FinishedAnimation.
		mechine.AddEventListener (DragonBones.EventObject.COMPLETE, FinishedAnimation);
		StartCoroutine (OpenMechine (0.5f));
		Singleton<SushiMakeTimer>.Instance.StartTimer();
		Singleton<SceneLoader>.Instance.ShowScene();

	}
	void Update ()
	{
		switch (cutNoodleState) {
		case CutNoodleState.making:
			UpdateMaking ();
			break;
		case CutNoodleState.cutting:
			UpdateCutting ();
			break;
		}


	}
	private enum CutNoodleState
	{
		wait,
		making,
		cutOff,
		cutting,
		waitToCut
	}
	private void UpdateMaking ()
	{
		Vector3 scale = objNoodle.transform.localScale;
		// Width grows one third per second, so from a starting x of 1 the 1.5 threshold is passed
		// after 1.5 seconds.
		scale.x += Time.deltaTime / 3f;
		objNoodle.transform.localScale = scale;
		// The activeSelf check shows the finger hint only when it is not already on screen.
		if (scale.x > 1.5f && !Singleton<Tips_Touch>.Instance.animationTip.gameObject.activeSelf) {
			Singleton<Tips_Touch>.Instance.ShowStaticFinger (objParent.transform.position, Vector2.zero, 0f);
		}
		// A release before the threshold is ignored. waitToCut has no Update branch, so nothing
		// happens until the cut animation completes.
		if (Input.GetMouseButtonUp (0) && scale.x > 1.5f) {
			Singleton<AudioManager>.Instance.PlayEffect ("通用动作2", false);
			mechine.animation.timeScale = 6;
			mechine.animation.Play ("cut", 1);
			cutNoodleState = CutNoodleState.waitToCut;
		}
	}
	private void UpdateCutting ()
	{
		Vector2 originPos = objNoodle.transform.position;
		// Moves toward the container at 30 units per second.
		Vector2 newPos = Vector2.MoveTowards (originPos, objContainers [curPhase].transform.position, Time.deltaTime * 30);
		objNoodle.transform.position = newPos;
		// Remaining distance is measured from the position before this frame's step.
		Vector2 dis = (Vector2)objContainers [curPhase].transform.position - originPos;
		float weight = dis.magnitude / originDis.magnitude;
		// Lifts the weight 20% toward 1. Halfway, 0.5 becomes 0.6; on arrival, 0 becomes 0.2, so
		// the noodle ends at scale 0.2 rather than vanishing.
		weight += (1 - weight) * 0.2f;
		Vector3 newScale = objNoodle.transform.localScale;
		newScale.y = newScale.z = newScale.x = weight;
		objNoodle.transform.localScale = newScale;
		// The step is at most 0.01, so the noodle is effectively at the container.
		if ((originPos - newPos).magnitude <= 0.01f) {
			// cutOff has no Update branch, so the state idles until OpenMechine calls Making
			// again.
			cutNoodleState = CutNoodleState.cutOff;
			curPhase++;
			if (curPhase >= objContainers.Length) {
				Debug.Log ("完成");
				ChineseFoodNotificationCenter.GetInstance ().PostNotification (new NotifyEvent ("GAME_FINISHED", gameObject));
			} else {
				// The placed noodle stays where it landed; CreateNoodle only replaces the
				// objNoodle reference.
				StartCoroutine (OpenMechine (0.5f));
			}

		}
	}
	IEnumerator OpenMechine (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		CreateNoodle ();
		Making ();
	}
	/// <summary>
	/// 创建面条预制件
	/// </summary>
	public void CreateNoodle ()
	{
		objNoodle = Instantiate (prefNoodle);
	}
	public void Making ()
	{
		mechine.animation.Play ("makenoodle", 0);
		cutNoodleState = CutNoodleState.making;
	}
	private void FinishedAnimation (string type, DragonBones.EventObject eventObj)
	{
		switch (type) {
		case DragonBones.EventObject.COMPLETE:
			if (eventObj.animationState.name == "cut") {
				DestroyObject (objNoodle);
				objNoodle = Instantiate (prefCutNoodle);
				objNoodle.transform.SetParent (objParent.transform, false);
				objNoodle.transform.localPosition = Vector3.zero;
				objNoodle.GetComponent<Animator> ().SetInteger ("state", 0);
				originDis = objContainers [curPhase].transform.position - objParent.transform.position;
				// Restores normal speed after UpdateMaking set it to 6 for the cut.
				mechine.animation.timeScale = 1;
				StartCoroutine (MoveToContainer (0.5f));
				Singleton<Tips_Touch>.Instance.Close ();
			}
			break;
		}
	}
	IEnumerator MoveToContainer (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		// Turning the Animator off leaves position and scale to UpdateCutting from here on.
		objNoodle.GetComponent<Animator> ().enabled = false;
		cutNoodleState = CutNoodleState.cutting;
	}
}
