/*
 * Once MoveTo sets a destination, moves toward it at 15 units per second. On arrival it posts
 * READY_MAKE_PINEAPPLE, plays a sound and destroys itself.
 */
using UnityEngine;

public class MakePineapple_Mince : MonoBehaviour
{
    private GameObject objDest;

    private void Start()
    {
        
    }

    private void Update()
    {
        if (objDest != null)
        {
            Vector2 startPos = transform.position;
            Vector2 endPos = objDest.transform.position;
            transform.position = Vector2.MoveTowards(startPos, endPos, Time.deltaTime * 15);
            // The distance checked is the one from before this frame's move, so arrival is
            // reported one frame after the target is reached.
            if ((startPos - endPos).magnitude <= 0.01f)
            {
                ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("READY_MAKE_PINEAPPLE", gameObject));
                Singleton<AudioManager>.Instance.PlayEffect("摆1", false);

                DestroyObject(gameObject);
            }
        }
    }

    public void MoveTo(GameObject dest)
    {
        objDest = dest;
    }
}
