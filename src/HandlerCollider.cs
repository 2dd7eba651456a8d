/*
 * Counts scrubbed stains, and once stainCount reaches zero it fades a sprite's material alpha up
 * to full. It then hides the sprite and posts FOG_REMOVE.
 */
using UnityEngine;

public class HandlerCollider : MonoBehaviour
{

	/// <summary>
	/// Must be set to the number of stain colliders this brush has to clear.
	/// </summary>
	public int stainCount = 0;

	public SpriteRenderer sr;

	private bool brushOver;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (brushOver)
		{
			var color = sr.material.color;
			// Alpha rises by one per second, so starting from 0 it reaches 1 after about one
			// second.
			color.a += Time.deltaTime;
			sr.material.color = color;

			if (color.a >= 1)
			{
				brushOver = false;
				sr.gameObject.SetActive(false);
				ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("FOG_REMOVE",this.gameObject));
			}
		}
		
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		if (collision.gameObject.tag == "Stain")
		{
			// Each stain is hidden on contact, so it counts only once unless it is turned back on.
			stainCount--;
			collision.gameObject.SetActive(false);
			Tips_Touch.Instance.Close();
			AudioManager.Instance.PlayEffect("刷1", false);
			if (stainCount <= 0)
			{
				brushOver = true;
			}
		}
	}
}
