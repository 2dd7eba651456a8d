/*
 * A flying food piece launched from a random screen side. Each tap that ends a touch plays the
 * next DragonBones action. After the last action it records the food, freezes, plays its legacy
 * Animation and, 0.5 s later, posts LIGHT_ICON and destroys itself. It is also destroyed on
 * GAME_FINISHED or on OnHitEnter.
 */
using DragonBones;
using UnityEngine;

public class SkyFood_FoodController : Common_Item
{
    #region Property
    public string skyFoodName;
    public UnityArmatureComponent bone;
    public string[] actNames;

    private int index;
    private Rigidbody2D rb;
    #endregion

    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("GAME_FINISHED", Destroy);
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("GAME_FINISHED", Destroy);
    }

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        // dir −1 spawns at x 12 and pushes left, and 1 spawns at x −12 and pushes right. For
        // example, (75·−1, 40)·100 gives a force of (−7500, 4000).
        int dir = Random.Range(0, 2) == 0 ? -1 : 1;
        Vector3 pos = transform.position;
        pos.x = -12f * dir;
        pos.y = -2.7f;
        transform.position = pos;
        rb.AddForce(new Vector2(Random.Range(50, 100) * dir, Random.Range(25, 50)) * 100);
        state = State.idle;
        Debug.Log("食物飞的音效");
        Singleton<AudioManager>.Instance.PlayEffect("飞");
    }

    private void Destroy(NotifyEvent evt)
    {
        DestroyObject(gameObject);
    }

    /// <summary>
    /// Empty overrides keep the piece from following the pointer or returning to a start position.
    /// </summary>
    public override void FollowMouse()
    {
        
    }

    public override void UpdateBack()
    {
        
    }

    public override void TouchUp()
    {
        // Plays actNames[index] before incrementing, so n names need n taps.
        bone.animation.Play(actNames[index], 1);
        index++;
        Debug.Log("空中切东西音效");
        Singleton<AudioManager>.Instance.PlayEffect("空中切东西");
        // Freezing the body and zeroing velocity holds the piece in place while its legacy
        // Animation plays.
        if (index >= actNames.Length)
        {
            Debug.Log("制作完毕");
            DataManager.Instance.AddSkyFood(skyFoodName);
            rb.constraints = RigidbodyConstraints2D.FreezeAll;
            rb.velocity = Vector2.zero;
            GetComponent<UnityEngine.Animation>().Play();
            Singleton<WaitToDoSomething>.Instance.DoThis(0.5f, () => {
                ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("LIGHT_ICON", gameObject));
                DestroyObject(gameObject);
            });
            state = State.wait;
        }
        else
        {
            state = State.idle;
        }
    }

    public override void OnHitEnter(Collider2D collision)
    {
        DestroyObject(gameObject);
    }
}
