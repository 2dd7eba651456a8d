/*
 * Spawns the chosen foods when the egg-mixing step completes, hands out placement slots one at a
 * time, and posts GAME_FINISHED once every spawned food has reported done. Ready checks each name
 * in the saved sky-food list against foodData and stacks the matching prefabs down the right edge,
 * counting each as unfinished. Food items call GetPosObj to reserve the next slot and
 * FinishedAddFood when they are done, and IsSetupFull tells them whether every slot is taken.
 */
using UnityEngine;

public class CatchFood_AddFood : Singleton<CatchFood_AddFood>
{
    public AddFoodData[] foodData;
    public GameObject[] objPoses;

    private int index;
    private int unfinishedCount;

    private void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("MIX_EGG_COMPLETED", Ready);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("MIX_EGG_COMPLETED", Ready);
    }

    private void Ready(NotifyEvent evt)
    {
        GameData gameData = DataManager.Instance.GetGameData();
        foreach (var skyFood in gameData.listSkyFood)
        {
            for (int i = 0; i < foodData.Length; i++)
            {
                if (foodData[i].skyFoodName == skyFood)
                {
                    GameObject food = Instantiate(foodData[i].prefObj);
                    // Each food lands 2 units below the previous one: the first at y 2, the second
                    // at 0, the third at -2.
                    food.transform.position = new Vector3(7, 2 - unfinishedCount*2, 0);
                    unfinishedCount++;
                   
                    // Only the first matching entry is spawned for each listed name.
                    break;
                }
            }
        }
    }

    public GameObject GetPosObj()
    {
        GameObject posObj = objPoses[index];
        index++;
        // When the last slot is handed out, the finger tip moves to this object. Callers must not
        // ask for more than objPoses.Length slots.
        if (index >= objPoses.Length)
        {
            Tips_Touch.Instance.ShowStaticFinger(transform.position, Vector2.zero, 0);
        }
        return posObj;
    }

    public bool IsSetupFull()
    {
        return index >= objPoses.Length;
    }

    public void FinishedAddFood()
    {
        unfinishedCount--;
        // With three spawned foods, the third call takes the count from 1 to 0 and ends the
        // mini-game.
        if (unfinishedCount <= 0)
        {
            Debug.Log("完成本小游戏");
            Tips_Touch.Instance.Close();
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("GAME_FINISHED", gameObject));
        }
    }
}
