/*
 * Fills a bar by cutting a sprite from the left of the current sprite's texture, in proportion to
 * curVal over maxVal.
 */
using UnityEngine;

public class UI_Charge : Singleton<UI_Charge> {

	public SpriteRenderer sr;
	private Sprite madeSprite;

	// Use this for initialization
	void Start () {
		SetValue(0,1);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void SetValue(float curVal,float maxVal)
	{
		var tex = sr.sprite.texture;
		float width = tex.width * (curVal / maxVal);
		float height = tex.height ;
		// The width is clamped between 1 pixel and the full texture width. For example, a
		// 200-pixel texture at 30 of 60 gives a 100-pixel sprite, and a value of 0 gives 1 pixel.
		width = width <= 0 ? 1 : width;
		width = width > tex.width ? tex.width : width;
		// The pivot sits at the middle of the left edge, so the bar grows to the right.
		Sprite sprite = Sprite.Create(tex,new Rect(0,0,width,height),new Vector2(0,0.5f));
		if (madeSprite != null) Destroy(madeSprite);
		madeSprite = sprite;
		sr.sprite = sprite;
	}
}
