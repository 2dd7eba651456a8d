/*
 * Launches one food item from a random side of the screen as a physics projectile and settles the
 * player's tap on it. Start puts it at x ±12, mirrors it to face its flight, pushes it up and
 * across with random force and spin, and shows a finger tip that UpdateBack keeps beside it. On a
 * tap, TouchDown stops the body and plays "Put". After that animation's length it posts HIT_EGG if
 * objHit is set, or EGG_BROKEN if not, then destroys itself. Touching the tagged wall posts
 * EGG_BROKEN at once.
 */
using DragonBones;
using UnityEngine;

public class CatchFood_FoodController : Common_Item
{
    public UnityArmatureComponent boneFail;
    public UnityArmatureComponent bone;

    private Rigidbody2D rb;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();

        
        // dir is -1 or 1 with equal odds. With dir 1 the item starts at x -12 and is pushed toward
        // positive x.
        int dir = Random.Range(0, 2) == 0 ? -1 : 1;

        Vector3 pos = transform.position;
        pos.x = -12 * dir;
        pos.y = -2.7f;
        transform.position = pos;
        

        Vector3 scale = transform.localScale;
        // The x scale is negative when dir is 1 and positive when it is -1, which mirrors the art
        // to match the flight direction.
        scale.x = -Mathf.Abs(scale.x)* dir;
        transform.localScale = scale;

        // Random.Range with ints excludes the max, so the x force is 5000 to 9900 times dir and
        // the y force is 2500 to 4900.
        rb.AddForce(new Vector2(Random.Range(50, 100) * dir , Random.Range(25, 50)) * 100);
        rb.AddTorque(Random.Range(-18000,18000));
        state = State.idle;
        Tips_Touch.Instance.ShowStaticFinger(transform.position, Vector2.zero, 0);

        Debug.Log("食物飞的音效");
        AudioManager.Instance.PlayEffect("飞", false);
    }

    public override void UpdateBack()
    {
        Tips_Touch.Instance.gameObject.transform.position = transform.position + new Vector3(1.5f, -1.2f, 0);
    }

    public override void TouchDown()
    {
        Tips_Touch.Instance.Close();

        transform.rotation = Quaternion.Euler(Vector3.zero);
        string evtType;
        if (objHit != null) {
            Debug.Log("播放打鸡蛋动画");
            evtType = "HIT_EGG";
            // On a hit the item snaps to 3 units above the target.
            transform.position = objHit.transform.position + Vector3.up * 3;
            AudioManager.Instance.PlayEffect("打鸡蛋声音", false);

        }
        else
        {
            Debug.Log("播放鸡蛋碎掉动画");
            evtType = "EGG_BROKEN";
            boneFail.gameObject.SetActive(true);
            AudioManager.Instance.PlayEffect("鸡蛋打错位置", false);
        }

        state = State.wait;
        DragonBones.AnimationState animationState = bone.animation.Play("Put", 1);
        rb.velocity = Vector2.zero;
        // Freezing the body keeps the item still while "Put" plays, so gravity and the earlier
        // spin cannot move it.
        rb.constraints = RigidbodyConstraints2D.FreezeAll;
        // evtType is captured by the closure and posted only after the animation's full length.
        Singleton<WaitToDoSomething>.Instance.DoThis(animationState.totalTime, () =>
        {

            if (objHit != null)
            {
                AudioManager.Instance.PlayEffect("沾蛋液", false);
            }
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent(evtType, gameObject));

            DestroyObject(gameObject);
        });
    }

    public override void OnTriggerEnter2D(Collider2D collision)
    {
        base.OnTriggerEnter2D(collision);
        if (collision.tag == "消除墙")
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("EGG_BROKEN", gameObject));
            DestroyObject(gameObject);
        }
    }
}
