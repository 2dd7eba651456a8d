/*
 * Holds the heat level, from 0 to maxFireSize, and shows it as a gauge image cropped to that
 * fraction of its height. AddFire and ReduceFire act only while CookDumpling_WorkProgress is
 * waiting for a fire change. Each one steps the level by one, clamps it, redraws the gauge, passes
 * the level to WorkProgress.FireSize to check against the current phase, and posts a notification.
 * The level starts at 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookDumpling_FireProgress : Singleton<CookDumpling_FireProgress> {

    public int maxFireSize = 5;
    public Image img;
    private int fireSize;
    // Use this for initialization
    void Start () {
        fireSize = 1;
        ResetTexture();
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public int GetFireSize ()
    {
        return fireSize;
    }

    public void AddFire()
    {
        AudioManager.Instance.PlayEffect("按钮", false);
        // The button sound plays even when the change is refused.
        if (!CookDumpling_WorkProgress.Instance.IsWait())
        {
            return;
        }
        fireSize++;
        fireSize = fireSize > maxFireSize ? maxFireSize : fireSize;
        ResetTexture();
        CookDumpling_WorkProgress.Instance.FireSize(fireSize);
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_FIRE", gameObject));
    }

    public void ReduceFire()
    {
        AudioManager.Instance.PlayEffect("按钮", false);
        if (!CookDumpling_WorkProgress.Instance.IsWait())
        {
            return;
        }
        fireSize--;
        fireSize = fireSize <= 0 ? 0 : fireSize;
        ResetTexture();
        CookDumpling_WorkProgress.Instance.FireSize(fireSize);
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("REDUCE_FIRE", gameObject));
    }

    private void ResetTexture()
    {
        Texture2D texture = img.sprite.texture;

        float width = texture.width;
        // This is integer division before the float conversion. For a height of 101, fire 1 and
        // max 5, 101 / 5 gives 20.
        float height = texture.height * fireSize / maxFireSize;

        // Fire 0 would give a height of 0, so it is raised to 1 to keep the rect non-empty.
        height = height <= 0 ? 1 : height;
        height = height >= texture.height ? texture.height : height;

        // Each call builds a new sprite that crops from the bottom-left of the same full texture,
        // so later calls still read the full texture height.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, width, height), Vector2.one * 0.5f);
        img.sprite = sprite;
        img.SetNativeSize();
    }
}
