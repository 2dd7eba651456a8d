/*
 * A piece of food launched leftward by a physics force, for the knife to cut. FixedUpdate stops it
 * at minX, freezes it and turns it into a trigger, so a knife reaching it there cuts it through
 * OnTriggerEnter2D. A knife hitting it earlier, while it is still solid, raises a collision that
 * plays the fail animation. Either outcome calls Init one second later to relaunch the food from
 * its start position. A successful cut also posts CUT_FOOD_CUTTING at once and LIGHT_ICON after
 * the delay, and GAME_FINISHED deactivates the object.
 */
using DragonBones;
using UnityEngine;

public class CutFood_FoodController : MonoBehaviour
{
    public string cutAnimationName;
    public string hitAnimationName;
    public UnityArmatureComponent boneFail;
    public UnityArmatureComponent bone;
    public float minX;

    enum State { idle, move, wait, hit }
    private BoxCollider2D box;
    private Rigidbody2D rb;
    private Vector2 originPos;
    private State state;
    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("GAME_FINISHED", Disable);
    }
    // Use this for initialization
    void Start()
    {
        originPos = transform.position;
        rb = GetComponent<Rigidbody2D>();
        box = GetComponent<BoxCollider2D>();
        // (-150, 65) scaled by 100 gives (-15000, 6500); it is applied once here, and again in
        // Init after the velocity is zeroed.
        rb.AddForce(new Vector2(-150, 65) * 100);
        state = State.move;
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("GAME_FINISHED", Disable);

    }
    void Disable(NotifyEvent evt)
    {
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        switch (state)
        {
            case State.move:
                var pos = (Vector2)transform.position;
                if (pos.x <= minX)
                {
                    pos.x = minX;
                    transform.position = pos;
                    // Freezing every constraint holds the food in place, and the trigger switch
                    // lets the knife enter it instead of colliding with it.
                    rb.constraints = RigidbodyConstraints2D.FreezeAll;
                    box.isTrigger = true;
                    state = State.wait;
                }
                break;
        }
    }

    void Init()
    {
        transform.position = originPos;
        box.enabled = true;
        box.isTrigger = false;
        rb.constraints = RigidbodyConstraints2D.FreezeRotation;
        rb.velocity = Vector2.zero;
        rb.AddForce(new Vector2(-150, 65) * 100);
        state = State.move;
        bone.animation.Play("Idle_before" ,1);
        boneFail.gameObject.SetActive(false);
    }


    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "刀具")
        {
            Debug.Log("播放失败动画");
            state = State.hit;
            bone.animation.Play(hitAnimationName,1);
            boneFail.gameObject.SetActive(true);
            Singleton<AudioManager>.Instance.PlayEffect("撞击");
            Singleton<WaitToDoSomething>.Instance.DoThis(1, delegate
            {
                Init();
            });
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "刀具")
        {
            Debug.Log("播放切割动画");
            state = State.hit;
            // Disabling the collider stops further hits during the one-second cut; Init enables it
            // again.
            box.enabled = false;
            bone.animation.Play(cutAnimationName,1);
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("CUT_FOOD_CUTTING", gameObject));
            Singleton<WaitToDoSomething>.Instance.DoThis(1, delegate
            {
                ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("LIGHT_ICON", gameObject));
                Init();
            });
            
        }
    }
}
