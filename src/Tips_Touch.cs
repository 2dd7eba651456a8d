/*
 * Shows one hint by moving and rotating its own transform and swapping the sprite and clip of one
 * animated child. It can also clone that child into extra click hints, kept as named children.
 * Every Show variant first resets the child's local position and rotation, so nothing from an
 * earlier hint carries over. Rotate-right hints are passed to Finger_Tips instead of being drawn
 * here. Close hides the finger and the shared hint, while clones are removed by CloseOneTip or
 * CloseAllClickTips.
 */
using System.Collections.Generic;
using UnityEngine;

public class Tips_Touch : Singleton<Tips_Touch> {

	public GameObject objFinger;

	public Animation animationTip;
	
	public Sprite spArrow;

	public Sprite spRotateArrow;

	public Sprite spFinger;

	/// <summary>
	/// Holds the roots of the cloned click hints made by ShowClicksOnPos, so that CloseAllClickTips
	/// can destroy them together.
	/// </summary>
	private List<GameObject> _tipList = new List<GameObject>();

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Shows the static finger at pos plus offset. Only the finger turns by angle; the hint root
	/// stays upright.
	/// </summary>
	public void ShowStaticFinger(Vector2 pos,Vector2 offset,float angle)
	{
		objFinger.SetActive(true);
		transform.position = pos + offset;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,0));


		objFinger.transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
	}

	/// <summary>
	/// Turns the whole hint root by angle and shows the finger sprite without animation. Stop halts
	/// any clip left running by an earlier hint.
	/// </summary>
	public void ShowFinger(Vector2 pos,float angle)
	{
		animationTip.gameObject.SetActive(true);

		transform.position = pos;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));


		animationTip.transform.localPosition = Vector3.zero;
		animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		animationTip.transform.GetComponent<SpriteRenderer>().sprite = spFinger;
		animationTip.Stop();
	}

	public void Show(Vector2 pos,MoveType type)
	{
		animationTip.gameObject.SetActive(true);

		transform.position = pos;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,0));


		animationTip.transform.localPosition = Vector3.zero;
		animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		animationTip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
		// All four directions reuse the same move clip, and only the root's z rotation changes.
		// For example, left turns it -90 degrees and down keeps it at 0.
		switch (type)
		{
			
			case MoveType.left:
				animationTip.Play("提示移动");

				transform.rotation = Quaternion.Euler(new Vector3(0,0,-90));
				break;
			case MoveType.right:
				animationTip.Play("提示移动");
				transform.rotation = Quaternion.Euler(new Vector3(0,0,90));
				break;
			case MoveType.up:
				animationTip.Play("提示移动");
				transform.rotation = Quaternion.Euler(new Vector3(0,0,180));
				break;
			case MoveType.down:
				animationTip.Play("提示移动");
				transform.rotation = Quaternion.Euler(new Vector3(0,0,0));
				break;
			case MoveType.rotateLeft:
				animationTip.Play("提示旋转");
				animationTip.transform.GetComponent<SpriteRenderer>().sprite = spRotateArrow;
				// A 180 degree turn about y mirrors the rotate arrow horizontally.
				transform.rotation = Quaternion.Euler(new Vector3(0,180,0));
				break;
			
			case MoveType.rotateRight:
				// The shared hint is hidden and Finger_Tips shows its own rotate finger at a fixed
				// offset. pos is not used in this case.
				animationTip.gameObject.SetActive(false);
				Finger_Tips.Instance.ShowRotateFinger(new Vector2(0.5f,0f));
				break;
			
		}
	}
	
	/// <summary>
	/// Only rotateRight is handled here, and the caller's offset is passed on to Finger_Tips. Other
	/// types leave the plain arrow shown at pos with no clip started.
	/// </summary>
	public void Show(Vector2 pos,MoveType type,Vector2 offset)
	{
		animationTip.gameObject.SetActive(true);

		transform.position = pos;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,0));


		animationTip.transform.localPosition = Vector3.zero;
		animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		animationTip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
		switch (type)
		{
			case MoveType.rotateRight:
				animationTip.gameObject.SetActive(false);
				Finger_Tips.Instance.ShowRotateFinger(offset);
				break;
			
		}
	}

	public void ShowClick(Vector2 pos)
	{
		animationTip.gameObject.SetActive(true);

		transform.position = pos;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,0));


		animationTip.transform.localPosition = Vector3.zero;
		animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		animationTip.transform.GetComponent<SpriteRenderer>().sprite = spArrow;
		animationTip.Play("提示点击");
		// The static finger is hidden so that only the click animation remains.
		objFinger.SetActive(false);
	}

	public void ShowGoBack(Vector2 pos,float angle)
	{
		animationTip.gameObject.SetActive(true);
		transform.position = pos;
		transform.rotation = Quaternion.Euler(new Vector3(0,0,angle));
		animationTip.transform.localPosition = Vector3.zero;
		animationTip.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
		animationTip.transform.GetComponent<SpriteRenderer>().sprite = spFinger;
		// Tilts the finger by -45 degrees inside the root, which has already been turned by angle.
		animationTip.transform.localEulerAngles = new Vector3(0,0,-45);
		animationTip.Play("提示来回拖动");
	}

	public void SetColor(Color color)
	{
		// Tints only the shared hint, because clones take their colour when they are created.
		animationTip.transform.GetComponent<SpriteRenderer>().color = color;
	}
	
	public void ShowClicksOnPos(Vector2[] posArr,Color color)
	{
		for (int i = 0; i < posArr.Length; i++)
		{
			// Each position gets an empty root, placed one unit above it, that holds a copy of the
			// shared hint.
			GameObject tipRoot= new GameObject("Tip" + i);
			tipRoot.transform.SetParent(transform);
			tipRoot.transform.position = posArr[i] + Vector2.up;
			// The copy is activated below, so the shared original may stay hidden.
			GameObject tip =Instantiate(animationTip.gameObject,tipRoot.transform);
			tip.transform.localPosition = Vector3.zero;
			tip.GetComponent<SpriteRenderer>().sprite = spArrow;
			tip.GetComponent<SpriteRenderer>().color = color;
			tip.SetActive(true);
			tip.GetComponent<Animation>().Play("提示点击");
			_tipList.Add(tipRoot);
		}
	}

	public void ShowClicksOnPos(Vector2 pos,Vector2 offset,Color color,string name)
	{
		// The name lets CloseOneTip find this root later among this object's direct children.
		GameObject tipRoot = new GameObject(name);
		tipRoot.transform.SetParent(transform);
		tipRoot.transform.position = pos + offset;
		GameObject tip =Instantiate(animationTip.gameObject,tipRoot.transform);
		tip.transform.localPosition = Vector3.zero;
		tip.GetComponent<SpriteRenderer>().sprite = spArrow;
		tip.GetComponent<SpriteRenderer>().color = color;
		tip.SetActive(true);
		tip.GetComponent<Animation>().Play("提示点击");
		_tipList.Add(tipRoot);
	}

	public void ShowClicksOnPos(Vector2 pos,Vector2 offset,string name)
	{
		GameObject tipRoot = new GameObject(name);
		tipRoot.transform.SetParent(transform);
		tipRoot.transform.position = pos + offset;
		GameObject tip =Instantiate(animationTip.gameObject,tipRoot.transform);
		tip.transform.localPosition = Vector3.zero;
		tip.GetComponent<SpriteRenderer>().sprite = spArrow;
		tip.SetActive(true);
		tip.GetComponent<Animation>().Play("提示点击");
		_tipList.Add(tipRoot);
	}

	public void CloseOneTip(string name)
	{
		// Transform.Find with a plain name searches direct children only, and a name that is not
		// found is ignored.
		Transform tipRoot = transform.Find(name);
		if (tipRoot != null)
		{
			Destroy(tipRoot.gameObject);
		}
	}

	public void CloseAllClickTips()
	{
		if (_tipList != null && _tipList.Count > 0)
		{
			for (int i = 0; i < _tipList.Count; i++)
			{
				Destroy(_tipList[i]);
			}
			_tipList.Clear();
		}
	}

	/// <summary>
	/// Cloned click hints stay in place after this call.
	/// </summary>
	public void Close()
	{
		objFinger.SetActive(false);
		animationTip.gameObject.SetActive(false);
	}
	
}
