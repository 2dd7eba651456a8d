/*
 * Button handler that saves the role's current transform and the chosen dish name to DataManager,
 * then posts a GAME_FINISHED notification carrying this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResturantDish : MonoBehaviour
{
    public string dishName;

    public void SelectDish()
    {
        // The result of this lookup is not kept.
        Singleton<DataManager>.Instance.GetDishData(dishName);
        Singleton<AudioManager>.Instance.PlayEffect("按钮");        
        GameObject goRole = Singleton<ResturantRole>.Instance.gameObject;
        Singleton<DataManager>.Instance.SaveRoleTransform(goRole.transform.position, goRole.transform.localScale, goRole.transform.localRotation);
        Singleton<DataManager>.Instance.SaveSelectDish(dishName);
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("GAME_FINISHED", gameObject));
    }
}
