/*
 * A singleton progress bar for blending. AddProgress grows curTime by the frame time up to
 * maxTime, and on reaching it plays a sound and posts GAME_FINISHED, once. Explode sets a target
 * two seconds lower, never below 0, and Update drains curTime toward it at double speed. The bar
 * is drawn by cropping the texture to a width proportional to curTime/maxTime.
 */
using UnityEngine;

public class MakeBean_Progress : Singleton<MakeBean_Progress>
{
    public float maxTime = 20;
    public SpriteRenderer sr;
    private float curTime = 0;
    private float destTime;
    private bool finished = false;
    private bool explode;
    private Sprite madeSprite;

    private void Start()
    {
        SetValue(0, 1);

        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    private void Update()
    {
        if (explode)
        {
            curTime -= Time.deltaTime * 2;
            curTime = curTime < destTime ? destTime : curTime;
            SetValue(curTime, maxTime);
            if (curTime <= destTime)
            {
                explode = false;
            }
        }
    }

    public void AddProgress()
    {
        if (finished)
        {
            return;
        }

        curTime += Time.deltaTime;
        curTime = curTime > maxTime ? maxTime : curTime;
        SetValue(curTime, maxTime);
        if (curTime >= maxTime)
        {
            Debug.Log("完成");
            finished = true;
            Singleton<AudioManager>.Instance.PlayEffect("闪亮1", false);
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("GAME_FINISHED", gameObject));
        }
    }

    private void SetValue(float curVal, float maxVal)
    {
        // Each call builds a left-pivoted sprite from the current texture and destroys the
        // previous one made here. For example, 10 of 20 on a 200-pixel texture shows 100 pixels.
        // The width is kept between 1 and the texture width, so an empty bar still has a valid
        // rect.
        Texture2D tex = sr.sprite.texture;
        float width = tex.width * (curVal / maxVal);
        float height = tex.height;
        width = width <= 0 ? 1: width;
        width = width > tex.width ? tex.width : width;
        Sprite sprite = Sprite.Create(tex, new Rect(0, 0, width, height), new Vector2(0, 0.5f));
        if (madeSprite != null) Destroy(madeSprite);
        madeSprite = sprite;
        sr.sprite = sprite;
    }

    public void Explode()
    {
        if (finished)
        {
            return;
        }

        explode = true;
        destTime = curTime - 2;
        destTime = destTime < 0 ? 0 : destTime;
        SetValue(curTime, maxTime);
    }
}
