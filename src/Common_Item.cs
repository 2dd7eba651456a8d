/*
 * Base class for draggable items, built on a per-frame state machine. When objTouch is pressed,
 * the item follows the pointer. On release it either passes to TouchUpOnHit, if it rests over a
 * trigger tagged hitTag, or returns to idle, where it glides back to originPos. Subclasses
 * override the Update hooks and TouchUpOnHit. The state starts at disable, the first enum value,
 * so the item ignores input until Idle is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class Common_Item : MonoBehaviour
{
    public GameObject objTouch;
    public LayerMask mask;
    public string hitTag;
    /// <summary>
    /// Holds the hitTag trigger currently overlapped. It is cleared only when that same object
    /// exits, so the most recently entered target wins.
    /// </summary>
    protected GameObject objHit = null;
    protected Vector2 dis = Vector2.zero;
    protected Vector2 originPos = Vector2.zero;
    protected State state;

    protected enum State
    {
        disable,
        idle,
        touch,
        wait,
        other
    }

    // Use this for initialization
    private void Start()
    {

    }

    // Update is called once per frame
    public virtual void Update()
    {
        switch (state)
        {
            case State.disable:
                UpdateDisable();
                break;
            case State.idle:
                UpdateIdle();
                break;
            case State.touch:
                UpdateTouch();
                break;
            case State.wait:
                UpdateWait();
                break;

            case State.other:
                UpdateOther();
                break;
            default:
                break;
        }
    }
    public virtual void UpdateIdle()
    {
        UpdateBack();

        if (Input.GetMouseButtonDown(0))
        {
            // Presses are ignored while the game is paused at timeScale 0.
            if(Time.timeScale == 0)
            {
                return;
            }
            //准备个射线
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            //准备个射线检测批
            RaycastHit2D hitInfo = Physics2D.Raycast(ray.origin, ray.direction, 1, mask);
            //如果有射线碰撞盒子
            if (hitInfo && hitInfo.collider.gameObject == objTouch)
            {
                // The pick ray reaches only one unit along the camera direction and checks only
                // layers in mask, and the item reacts only if the collider hit is objTouch itself.
                TouchDown();
            }
        }
    }
    /// <summary>
    /// The item moves at most 30 units per second, so from 3 units away it gets back in about 0.1
    /// s.
    /// </summary>
    public virtual void UpdateBack()
    {
        //返回原点
        transform.position = Vector2.MoveTowards(transform.position, originPos, Time.deltaTime * 30);
    }

    /// <summary>
    /// Keeping the pointer's offset holds the grab point under the finger; for example, pressing at
    /// (2, 1) on an item at (1.5, 1) gives dis = (0.5, 0).
    /// </summary>
    public virtual void TouchDown()
    {
        //坐标转换 屏幕坐标到世界坐标
        Vector2 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        //根据差值 等待跟随
        dis = mousePos - (Vector2)transform.position;
        //修改状态
        state = State.touch;
    }

    public virtual void UpdateTouch()
    {
        FollowMouse();
        if (Input.GetMouseButtonUp(0))
        {
            // TouchUpOnHit leaves the state unchanged here, so unless a subclass changes it, the
            // item stays in touch and keeps following the pointer.
            if (objHit != null)
            {
                TouchUpOnHit();
            }
            else
            {
                TouchUp();
            }
        }
    }
    public virtual void FollowMouse()
    {//根据鼠标坐标以及偏差 执行跟随
        transform.position = (Vector2)Camera.main.ScreenToWorldPoint(Input.mousePosition) - dis;
    }

    public virtual void Idle()
    {
        //空闲状态状态
        state = State.idle;
    }

    public virtual void TouchUp()
    {
        state = State.idle;
    }
    public virtual void TouchUpOnHit()
    {

    }
    //等待状态 处于完成点击后 转化图片或者转化物体的过程过程啥也不干 等待状态完成
    public virtual void UpdateWait()
    {

    }
    public virtual void UpdateDisable()
    {

    }
    public virtual void UpdateOther()
    {

    }

    public virtual void OnHitEnter(Collider2D collision)
    {
        objHit = collision.gameObject;
    }

    public virtual void OnHitExit(Collider2D collision)
    {
        if (objHit == collision.gameObject)
        {
            objHit = null;
        }
    }

    public virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == hitTag)
        {
            OnHitEnter(collision);
        }
    }

    public virtual void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == hitTag)
        {
            OnHitExit(collision);
        }
    }
}
