/*
 * Each frame crops its Image's texture from the bottom to a height proportional to Game's hold
 * time, so the bar fills from empty to full over targetTime.
 */
using UnityEngine;
using UnityEngine.UI;


public class PowerSlider : MonoBehaviour {

    public float currentPower;
    public float maxPower = 100;
    public float Width;
    public float Height;
    private Sprite madeSprite;

    void Update()
    {
        if (Game.Instance().realTouchTime <= Game.Instance().targetTime)
        {
            // Example: 1.25 s of 2.5 s gives 50, so a 512-pixel-high texture is cut to 256; holds
            // past targetTime keep the last value.
            currentPower = Game.Instance().realTouchTime * maxPower / Game.Instance().targetTime;
        }
        Texture2D tex = gameObject.GetComponent<Image>().sprite.texture;
        float alpha = currentPower / maxPower;
        float gettingHeight = tex.height * alpha;
        float gettingWidth = tex.width;
        gettingHeight = gettingHeight > tex.height ? tex.height : gettingHeight;
        // Height never falls to 0: an empty bar becomes 1 pixel so the rect stays valid.
        gettingHeight = gettingHeight <= 0 ? 1 : gettingHeight;
        Sprite sprite = Sprite.Create(tex, new Rect(0, 0, gettingWidth, gettingHeight), new Vector2(0.5f, 0.5f));
        // The previous frame's created sprite is destroyed so a new one per frame does not pile
        // up.
        if (madeSprite != null) Destroy(madeSprite);
        madeSprite = sprite;
        GetComponent<Image>().sprite = sprite;//应用精灵，记住只能重新修改sprite才能去改变UI上的精灵
        GetComponent<Image>().SetNativeSize();//图片的SetNativeSize()，设置图片为1：1格式显示
    }
}
