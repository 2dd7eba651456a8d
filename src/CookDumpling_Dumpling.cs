/*
 * A dumpling that flies to a given target and then tints with cooking progress. MoveTo stores the
 * target, disables this object's Button and starts the move. Update moves it at 10 units per
 * second. On arrival it counts itself as placed with CookDumpling_WorkProgress, posts
 * SETUP_NOODLE, and then either destroys itself or stays in wait, where its image alpha follows
 * the progress fraction.
 */
using UnityEngine;
using UnityEngine.UI;

public class CookDumpling_Dumpling : MonoBehaviour {

    enum State
    {
        idle,
        move,
        wait
    }

    public Image img;
    public bool destroyOnDest;
    private State state;
    private GameObject objDest;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        switch (state)
        {
            case State.move:
                UpdateMove();
                break;
            case State.wait:
                UpdateWait();
                break;
        }
    }

    public void UpdateMove()
    {
        Vector2 pos = transform.position;
        Vector2 dest = objDest.transform.position;

        Vector2 newPos = Vector2.MoveTowards(pos, dest, Time.deltaTime * 10);

        transform.position = newPos;
        // The pre-move distance is tested, so arrival registers one frame after the dumpling
        // reaches the target.
        if ((pos - dest).magnitude <= 0.01f)
        {
            state = State.wait;

            CookDumpling_WorkProgress.Instance.SetupDumpling();
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("SETUP_NOODLE", gameObject));
            // With destroyOnDest, the dumpling is removed only after it has been counted and the
            // notification posted.
            if (destroyOnDest)
            {
                DestroyObject(gameObject);
            }
        }
    }

    private void UpdateWait()
    {
        img.color = new Color(1, 1, 1, CookDumpling_WorkProgress.Instance.GetProgress());
    }

    public void MoveTo(GameObject dest)
    {
        // The click sound plays even when the move is refused below.
        AudioManager.Instance.PlayEffect("按钮", false);
        
        // Only the first call from idle counts, and later calls are ignored.
        if (state != State.idle)
        {
            return;
        }

        objDest = dest;

        state = State.move;

        GetComponent<Button>().enabled = false;
    }
}
