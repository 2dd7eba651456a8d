/*
 * A passer-by that the player can tap. While walking it moves sideways each frame, left when
 * localScale.x is positive and right otherwise. A tap on objTouch sets the shared StartSuShi flag
 * and sends it to middlePos. On arrival it swaps to the roleWalkBack armature and saves roleName,
 * then loads the next scene when that armature's single Walk play completes.
 */
using UnityEngine;
using DragonBones;

public class CustumerAnimation : MonoBehaviour {

    public GameObject objTouch;
    public float speed = 3;
    public string roleName;
    public UnityArmatureComponent animation;
    public UnityArmatureComponent roleWalkBack;
    /// <summary>
    /// Starts as walk, the first enum member; the wait state has no per-frame work.
    /// </summary>
    CustumerState custumerState;
    enum CustumerState
    {
        walk,
        goTOMiddle,
        wait,
    }

    Vector3 middlePos = new Vector3(0,-5,0);

    public float step = 1;

    void Start ()
    {
        animation.gameObject.SetActive(true);
        animation.animation.Play("Walk", 0);
        roleWalkBack.gameObject.SetActive(false);
        // Walk is played with playTimes 0, so it loops until the armature is hidden; the listener
        // here waits for the one-shot Walk played on arrival.
        roleWalkBack.AddEventListener(EventObject.COMPLETE, FinishedAnimation);
    }

  
    void Update ()
    {
        // Once any passer-by has been chosen, each instance turns off its own touch collider, so
        // no second one can be tapped.
        if(StartSuShi.Instance().hasCustumer)
        {
            objTouch.GetComponent<PolygonCollider2D>().enabled = false;
        }
        switch(custumerState)
        {
            case CustumerState.walk:
                UpdateWalk();
                break;
            case CustumerState.goTOMiddle:
               UpdateGotoMiddle();
                break;
        }
	}

    void UpdateWalk()
    {
        //移动
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit && hit.collider.gameObject == objTouch)
            {
                Debug.Log("点中" + gameObject.name);
                Singleton<AudioManager>.Instance.PlayEffect("Click2");
                StartSuShi.Instance().hasCustumer = true;    
                custumerState = CustumerState.goTOMiddle;  
            }           
        }
        else
        {
            // Only frames without a mouse press move, so a frame with a press stands still even
            // when the tap misses.
            if (transform.localScale.x > 0)
            {
                transform.Translate(Vector2.left * speed * Time.deltaTime);
            }
            else
            {
                transform.Translate(Vector2.right * speed * Time.deltaTime);
            }      
        }
    }

    void UpdateGotoMiddle()
    {
        Vector2 origin = transform.position;
        // At x equal to middlePos.x both checks run, so the scale ends at -1.
        if(origin.x >= middlePos.x)
        {
            if (transform.localScale.x < 0)
            {
                transform.localScale = new Vector3(1,1,1);
            }
        }
        if(origin.x <= middlePos.x)
        {
            if (transform.localScale.x > 0)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
        }
        // Moves at a fixed 6 units per second, not at speed; writing the Vector2 back also sets z
        // to 0.
        Vector2 target = Vector2.MoveTowards(origin, middlePos, Time.deltaTime * 6);
        transform.position = target;
        float length = (origin - target).magnitude;
        // Arrival is judged by this frame's step length. It fires once a step is 0.01 or shorter,
        // at the latest on the frame after reaching middlePos, and then snaps there.
        if (length <= 0.01f)
        {
            transform.position = middlePos;
            custumerState = CustumerState.wait;
            Debug.Log("播放进入动画");
            animation.gameObject.SetActive(false);
            roleWalkBack.gameObject.SetActive(true);
            roleWalkBack.animation.Play("Walk", 1);
            roleWalkBack.transform.position = roleWalkBack.transform.position + Vector3.up * 2;   
            Singleton<DataManager>.Instance.SaveSelectRole(roleName);
        }
    }

    private void FinishedAnimation(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                if (eventObject.animationState.name == "Walk")
                {
                    roleWalkBack.gameObject.SetActive(false);
                    Singleton<SceneLoader>.Instance.LoadScene("餐馆内部", true, true);
                }
                break;
        }
    }
}
