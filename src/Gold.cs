/*
 * Runs a collectible coin through a small state machine driven by Update. Appear plays the appear
 * animation and switches to idle after half a second. In idle, a mouse-button release whose 2D
 * raycast hits objTouch starts a short wait, after which the coin flies to the gold icon held by
 * GoldManager. On arrival it adds one gold, notifies the restaurant role and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gold : MonoBehaviour
{
    public LayerMask mask;
    public GameObject objTouch;
    public Animator animator;
    private GoldState goldState;
    private GameObject objGoldBag;

    // Use this for initialization
    void Start()
    {
        Appear();
    }

    // Update is called once per frame
    void Update()
    {
        switch (goldState)
        {
            case GoldState.idle:
                UpdateIdle();
                break;
            case GoldState.beTouch:
                UpdateBeTouch();
                break;
            default:
                break;
        }
    }

    private void UpdateIdle()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 1f, mask);

            if (hit && hit.collider.gameObject == objTouch)
            {
                Debug.Log("点中" + objTouch.name);
                animator.SetInteger("state", 0);

                Singleton<AudioManager>.Instance.PlayEffect("通用动作2", false);
                // While in wait, Update does nothing, so further clicks are ignored until the
                // callback switches to beTouch.
                goldState = GoldState.wait;
                StartCoroutine(WaitForAnimation(0.25f,()=> { objGoldBag = Singleton<GoldManager>.Instance.imageGold.gameObject; goldState = GoldState.beTouch; }));
            }
        }
    }

    private void UpdateBeTouch()
    {
        Vector2 from = transform.position;
        Vector2 to = objGoldBag.transform.position;

        // Moves at 20 units per second; at 60 frames per second that is about 0.33 units per
        // frame.
        Vector2 target = Vector2.MoveTowards(from, to, Time.deltaTime*20);
        transform.position = target;

        // Tests the position from before this frame's move, so arrival is detected on the frame
        // after the coin reaches the icon.
        if ((from - to).magnitude <= 0.01f)
        {
            Singleton<GoldManager>.Instance.AddGold(1);

            Singleton<ResturantRole>.Instance.RemoveGold();
            Singleton<AudioManager>.Instance.PlayEffect("金币收到工具栏", false);

            goldState = GoldState.beSave;
            GameObject.DestroyObject(gameObject);
        }
    }


    public void Appear()
    {
        animator.SetInteger("state", 0);
        goldState = GoldState.appear;
        Singleton<AudioManager>.Instance.PlayEffect("金币出现", false);
        StartCoroutine(WaitForAnimation(0.5f, Idle));
    }

    public void Idle()
    {
        animator.SetInteger("state", 2);
        goldState = GoldState.idle;
    }


    private IEnumerator WaitForAnimation(float seconds,System.Action act)
    {
        yield return new WaitForSeconds(seconds);
        act();
    }

    private enum GoldState
    {
        wait,
        appear, 
        idle,
        beTouch,
        beSave
    }

}
