/*
 * A shrimp piece that is tapped into a pan slot and then changes look as cooking phases pass. A
 * tap reserves the next slot from CookShrimp_LoadFood and moves the piece there at 30 units per
 * second. On arrival it counts as one placed item with CookDumpling_WorkProgress. Each
 * COOK_PHASE_FINISHED loops the next name in actNames and reparents the piece under the matching
 * objOil entry, keeping its world position.
 */
using DragonBones;
using UnityEngine;

public class CookShrimp_FoodController : Common_Item {

    public UnityArmatureComponent bone;
    public string[] actNames;

    private int index;
    private GameObject objDest;
    // Use this for initialization
    void Start () {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("COOK_PHASE_FINISHED", UpdateAnimation);
        originPos = transform.position;
        state = State.idle;
        // index is 0 here, so every piece starts under objOil[0].
        transform.SetParent(CookShrimp_Pan.Instance.objOil[index].transform, true);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("COOK_PHASE_FINISHED", UpdateAnimation);
    }

    private void UpdateAnimation(NotifyEvent evt)
    {
        // Phases beyond the length of actNames leave the piece unchanged.
        if (index < actNames.Length)
        {
            bone.animation.Play(actNames[index], 0);
            // objOil must be at least as long as actNames. The first phase reuses objOil[0]
            // because index is read before it is incremented.
            transform.SetParent(CookShrimp_Pan.Instance.objOil[index].transform, true);
            index++;
        }
    }
   
    public override void TouchDown()
    {
      
        objDest = CookShrimp_LoadFood.Instance.GetPosObj();
        state = State.touch;     
    }


    public override void UpdateTouch()
    {
        Vector2 pos = transform.position;
        Vector2 dest = objDest.transform.position;

        Vector2 newPos = Vector2.MoveTowards(pos, dest, Time.deltaTime * 30);

        transform.position = newPos;
        // The pre-move distance is tested, so arrival is counted one frame after the piece reaches
        // the slot.
        if ((pos - dest).magnitude <= 0.01f)
        {
            originPos = transform.position;
            state = State.wait;
            GetComponent<UnityEngine.Animation>().Play();
            CookDumpling_WorkProgress.Instance.SetupDumpling();
            AudioManager.Instance.PlayEffect("摆1", false);
        }

    }


}
