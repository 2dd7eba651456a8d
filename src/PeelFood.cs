/*
 * Waits for a FOG_REMOVE notification, then either hands over to a peel CutFood object or finishes
 * this food step itself, using the same save and IsTheLast rules as CutFood's final phase.
 */
using UnityEngine;

public class PeelFood : MonoBehaviour
{
    #region Property
    public GameObject objPeel;
    public Animator animator;
    public bool isSave;
    #endregion
    private void Start()
    {
        animator.SetInteger("state", 0);
        // Registered in Start and removed in OnDestroy, so the destroyed object's handler is
        // unsubscribed.
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("FOG_REMOVE", PeelOff);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("FOG_REMOVE", PeelOff);
    }

    private void PeelOff(NotifyEvent evt)
    {
        // With a peel object set, that object is activated and its CutFood started, and this
        // object is destroyed.
        if (objPeel != null)
        {
            objPeel.SetActive(true);
            objPeel.GetComponent<CutFood>().Init();
            DestroyObject(gameObject);
        }
        else
        {
            if (isSave)
                DataManager.Instance.AddSkyFood(tag);

            if (!CutFoodData.Instance.IsTheLast())
            {
                animator.SetInteger("state", 1);
            }
            else
            {
                CutFoodData.Instance.NextCutPhase();
            }
        }
    }

    /// <summary>
    /// Reached from PeelFood_Animator's Disappear event.
    /// </summary>
    public void FinishedCut()
    {
        Singleton<CutFoodData>.Instance.NextCutPhase();
        DestroyObject(gameObject);
    }
}
