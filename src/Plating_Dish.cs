/*
 * Sets sr to the plate sprite whose dishName matches the selected dish in game data. The first
 * match wins, and no match leaves the sprite unchanged.
 */
using UnityEngine;

/// <summary>
/// 盘子的图片
/// </summary>
[System.Serializable]
public class PlateTpye
{
	public string dishName;
	public Sprite plate;
}

public class Plating_Dish : MonoBehaviour
{
	public PlateTpye[] plateType;
	public SpriteRenderer sr;
	void Start ()
	{
		GameData gameData = Singleton<DataManager>.Instance.GetGameData ();
		foreach (var item in plateType) {
			if (item.dishName == gameData.selectDishName) {
				sr.sprite = item.plate;
				break;
			}
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}
}
