/*
 * Picks the dish whose name matches the game data's selected dish and instantiates its prefabs one
 * at a time. NextCutPhase moves to the next prefab and posts GAME_FINISHED after the last one.
 * Food objects call IsTheLast to decide whether to hand the ending to their own animation or to
 * advance directly.
 */
using System;
using UnityEngine;

[Serializable]
public class CutFoodPhaseData
{
    public string dishName;
    public GameObject[] prefObject;
}

public class CutFoodData : Singleton<CutFoodData>
{
    #region Property

    public CutFoodPhaseData[] cutFoodPhaseData;

    /// <summary>
    /// Stays null when no dishName matches the selected dish.
    /// </summary>
    private CutFoodPhaseData curFoodData;
    private int curCutPhase;
    private GameObject objCurCutFood;
    #endregion
    private void Start()
    {
        GameData data = DataManager.Instance.GetGameData();
        // Only the first matching entry is used, because of the break.
        foreach (var item in cutFoodPhaseData)
        {
            if (item.dishName == data.selectDishName)
            {
                curFoodData = item;
                objCurCutFood = Instantiate(curFoodData.prefObject[curCutPhase]);
                break;
            }
        }
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    private void Update()
    {

    }

    /// <summary>
    /// True at the last index or beyond; with three prefabs it is true from index 2.
    /// </summary>
    public bool IsTheLast()
    {
        if (curCutPhase >= curFoodData.prefObject.Length - 1)
            return true;
        return false;
    }

    /// <summary>
    /// Increments first, so from the last index this posts GAME_FINISHED instead of instantiating.
    /// </summary>
    public void NextCutPhase()
    {
        curCutPhase++;
        if (curCutPhase >= curFoodData.prefObject.Length)
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("GAME_FINISHED", gameObject));
        }
        else
        {
            objCurCutFood = Instantiate(curFoodData.prefObject[curCutPhase]);
        }
    }
}
