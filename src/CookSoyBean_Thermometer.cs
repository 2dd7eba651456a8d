/*
 * Shows a thermometer level that drops while a fan is on: FAN_ON starts the decrease and FAN_OFF
 * pauses it. Progress starts at maxProgress and falls in Update until it reaches destProgress,
 * where it stops and posts ADD_SOY. The level is drawn by cropping the sprite's texture from the
 * bottom to the current fraction of the maximum.
 */
using UnityEngine;

public class CookSoyBean_Thermometer : MonoBehaviour
{
    public SpriteRenderer sr;
    public float maxProgress;
    public float destProgress;
    private float curProgress;
    private Sprite madeSprite;
    bool reduce;

    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("FAN_ON", Reduce);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("FAN_OFF", Stop);
        curProgress = maxProgress;
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("FAN_ON", Reduce);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("FAN_OFF", Stop);
    }
    void Reduce(NotifyEvent evt)
    {
        reduce = true;
    }
    void Stop(NotifyEvent evt)
    {
        reduce = false;
    }
    void Update()
    {
        if (reduce)
        {
            // The level falls at half a unit per second; with maxProgress 10 and destProgress 4,
            // that takes about 12 seconds of fan time.
            curProgress -= Time.deltaTime/2;
            curProgress = curProgress <= destProgress ? destProgress : curProgress;
            SetValue(curProgress, maxProgress);
            if (curProgress <= destProgress)
            {
                reduce = false;
                ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_SOY", gameObject));
            }
        }
    }

    public void SetValue(float curVal, float maxVal)
    {
        var texture = sr.sprite.texture;
        float width = texture.width;
        float height = texture.height * (curVal / maxVal);
        // Non-positive heights become 1 pixel, and heights above the texture are capped at the
        // texture height.
        height = height <= 0 ? 1 : height;
        height = height > texture.height ? texture.height : height;
        var sprite = Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f,0));
        // The previously created sprite is destroyed before it is replaced, so created sprites do
        // not pile up frame after frame.
        if (madeSprite != null) Destroy(madeSprite);
        madeSprite = sprite;
        sr.sprite = sprite;
    }
}
