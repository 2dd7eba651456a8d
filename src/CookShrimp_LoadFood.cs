/*
 * Spawns the foods listed in saved game data under parent and hands out placement slots in order.
 * Each listed name spawns the prefab of the first matching foodData entry, and names with no match
 * spawn nothing. The pieces stack 2 units apart from y 2 at x 8.
 */
using UnityEngine;

public class CookShrimp_LoadFood : Singleton<CookShrimp_LoadFood> {

    public AddFoodData[] foodData;
    public GameObject[] objPoses;
    public Transform parent;

    private int index;
    private int spawnedCount;

    private void Start()
    {
        GameData gameData = DataManager.Instance.GetGameData();
        foreach (var skyFood in gameData.listSkyFood)
        {
            for (int i = 0; i < foodData.Length; i++)
            {
                if (foodData[i].skyFoodName == skyFood)
                {
                    GameObject food = Instantiate(foodData[i].prefObj);
                    // The world position set on the next line is the one that holds.
                    food.transform.SetParent(parent, false);
                    food.transform.position = new Vector3(8, 2 - spawnedCount * 2, 0);
                    spawnedCount++;

                    break;
                }
            }
        }
    }

    public GameObject GetPosObj()
    {
        GameObject posObj = objPoses[index];
        // There is no end-of-slots check, so callers must not ask for more than objPoses.Length
        // slots.
        index++;
        return posObj;
    }
}
