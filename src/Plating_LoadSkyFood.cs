/*
 * For each name in the game data's sky food list, instantiates the first matching prefab into the
 * next container, stacking the results down the left side.
 */
using UnityEngine;
[System.Serializable]
public class PlatingSkyFoodData
{
	public string skyFoodName;
	public GameObject prefObj;
}
/// <summary>
/// 在盛盘游戏中装载天上食物
/// </summary>
public class Plating_LoadSkyFood : MonoBehaviour
{
	public PlatingSkyFoodData[] skyFoodData;
	public GameObject[] objContainers;
	void Start ()
	{
		GameData gameData = Singleton<DataManager>.Instance.GetGameData ();
		int index = 0;
		foreach (var item in gameData.listSkyFood) {
			Debug.Log (item);
			foreach (var skyFood in skyFoodData) {
				if (skyFood.skyFoodName == item) {
					GameObject obj = Instantiate (skyFood.prefObj);
					obj.transform.SetParent (objContainers [index].transform, false);
					// Position is set in world space after parenting: x is -6 and y drops 2.3 per
					// item, so items 0, 1 and 2 sit at 3.5, 1.2 and -1.1.
					obj.transform.position = new Vector3 (-6, 3.5f - index * 2.3f, 0);
					obj.transform.localScale = new Vector3 (0.8f, 0.8f, 0.8f);
					index++;
					// Stops once every container is filled; names with no matching prefab do not
					// use up a container.
					if (index >= objContainers.Length) {
						return;
					}
					break;
				}
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
