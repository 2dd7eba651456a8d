/*
 * Drives one food piece through placement, dipping and rising back to full size. A tap moves it to
 * the next slot from CatchFood_AddFood. It then waits, and only once every slot is filled does
 * each click on it lower its alpha to the next value in transparents and shrink it by 10%. After
 * the last value it waits one second, plays animationFry and regrows in UpdateOther until it
 * reaches its starting scale. It then reports to FinishedAddFood. The state goes idle, touch,
 * wait, disable, other and finally disable.
 */
using UnityEngine;

public class CatchFood_FryFood : Common_Item {

    public SpriteRenderer sr;
    public Animation animationFry;
    public float[] transparents;

    private GameObject objDest;
    /// <summary>
    /// Counts accepted clicks and indexes transparents.
    /// </summary>
    private int touchTimes;
    /// <summary>
    /// Captured in Start as the size the piece grows back to.
    /// </summary>
    private Vector3 originScale;
    // Use this for initialization
    void Start () {      
        originPos = transform.position;
        originScale = transform.localScale;
        state = State.idle;
    }



    public override void TouchDown()
    {
        objDest = CatchFood_AddFood.Instance.GetPosObj();
        state = State.touch;
        if(gameObject.name.Contains("虾肉"))
        {
            AudioManager.Instance.PlayEffect("摆放装饰", false);
        }
        else
        {
            AudioManager.Instance.PlayEffect("按钮", false);
        }
       
    }


    public override void UpdateTouch()
    {
        Vector2 pos = transform.position;
        Vector2 dest = objDest.transform.position;

        // The piece moves at 30 units per second toward the slot.
        Vector2 newPos = Vector2.MoveTowards(pos, dest, Time.deltaTime*30);

        transform.position = newPos;
        // The distance is measured from the position before this frame's move, so arrival is
        // detected on the frame after the piece reaches the slot.
        if ((pos - dest).magnitude <= 0.01f)
        {
            originPos = transform.position;
            state = State.wait;
            GetComponent<Animation>().Play();
            AudioManager.Instance.PlayEffect("摆放菜品", false);
        }

    }

    public override void UpdateWait()
    {
        // Dipping is locked until IsSetupFull reports that every slot has been taken.
        if (Input.GetMouseButtonDown(0) && CatchFood_AddFood.Instance.IsSetupFull())
        {
            

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The ray is 1 unit long and filtered by mask, and only a hit on objTouch counts as a
            // click on this piece.
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction, 1, mask);
            if (hit && hit.collider.gameObject == objTouch)
            {
                AudioManager.Instance.PlayEffect("沾蛋液", false);
                Color color = sr.color;
                color.a = transparents[touchTimes];
                sr.color = color;

                // After three clicks the scale is 0.9³ = 0.729 of the original.
                transform.localScale *= 0.9f;

                GetComponent<Animation>().Stop();
                GetComponent<Animation>().Play();
                touchTimes++;
                if(touchTimes >= transparents.Length)
                {
                    Debug.Log("1秒后上浮");
                    Singleton<WaitToDoSomething>.Instance.DoThis(1f,() =>
                    {
                        animationFry.Play();
                        state = State.other;
                        Debug.Log("开始上浮");
                    });
                    // The state is set to disable right away so clicks during the one-second delay
                    // are ignored. The delayed callback then switches to other.
                    state = State.disable;
                }
                
            }
           
        }
    }
    
    public override void UpdateOther()
    {
        Vector3 scale = transform.localScale;
        // x grows by 1/6 per second and is clamped to originScale.x, and y and z copy x. From
        // 0.729 back to 1 this takes about 1.6 seconds.
        scale.x += Time.deltaTime/6;
        scale.x = scale.x > originScale.x ? originScale.x : scale.x;
        scale.y = scale.z = scale.x;
        transform.localScale = scale;
        if (scale.x >= originScale.x)
        {
            Debug.Log("悬浮完毕");
           
            // Disabling before reporting makes sure FinishedAddFood is called once per piece.
            state = State.disable;
            CatchFood_AddFood.Instance.FinishedAddFood();
        }
       


    }

}
