/*
 * Draws a fill bar by replacing the sprite with a crop of its own texture whose width is the share
 * curVal/maxVal, anchored at the left edge.
 */
using UnityEngine;

public class CutFoodCharge : Singleton<CutFoodCharge>
{

    #region Property
    public SpriteRenderer sr;
    #endregion

    private void Start()
    {
        SetValue(0, 1);
    }
    private void Update()
    {

    }

    /// <summary>
    /// Width is clamped to 1..texture width; for example, 3 of 4 on a 200-pixel-wide texture gives
    /// 150.
    /// </summary>
    public void SetValue(float curVal, float maxVal)
    {
        Texture2D tex = sr.sprite.texture;
        float height = tex.height;
        float width = tex.width * (curVal / maxVal);
        width = width <= 0 ? 1 : width;
        width = width >= tex.width ? tex.width : width;
        sr.sprite = Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(0, 0.5f));
    }
}
