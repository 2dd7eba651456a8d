/*
 * Keeps the player's GameData and writes it as JSON to GameData.json under
 * Application.persistentDataPath after every change, so that a restart goes on from the saved
 * state. Each phase of a meal adds its own time to the meal's totals.
 */
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

public enum GameState
{
    onTitle,
    onGame,
    onGameFinished
}

public class DataManager : Singleton<DataManager>
{
    private GameData gameData;

    private string FilePath
    {
        get { return Path.Combine(Application.persistentDataPath, "GameData.json"); }
    }

    public GameData GetGameData()
    {
        if (gameData == null)
        {
            gameData = File.Exists(FilePath) ? JsonConvert.DeserializeObject<GameData>(File.ReadAllText(FilePath)) : new GameData();
        }
        return gameData;
    }

    private void Save()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(FilePath, JsonConvert.SerializeObject(GetGameData()));
    }

    /// <summary>
    /// Returns the menu's dish of that name, adding it at phase 0 when the menu has none.
    /// </summary>
    public Dish GetDishData(string dishName)
    {
        Dish dish = GetGameData().playerMenu.Find(item => item.name == dishName);
        if (dish == null)
        {
            dish = new Dish(dishName, 0, false);
            gameData.playerMenu.Add(dish);
            Save();
        }
        return dish;
    }

    public void UpdateDishData(Dish dish)
    {
        int index = GetGameData().playerMenu.FindIndex(item => item.name == dish.name);
        if (index < 0)
        {
            gameData.playerMenu.Add(dish);
        }
        else
        {
            gameData.playerMenu[index] = dish;
        }
        Save();
    }

    public void InitDish()
    {
        foreach (Dish dish in GetGameData().playerMenu)
        {
            dish.curPhase = 0;
        }
        Save();
    }

    public void InitDishPhase(string dishName)
    {
        GetDishData(dishName).curPhase = 0;
        Save();
    }

    public void SaveGameState(GameState gameState)
    {
        GetGameData().gameState = gameState;
        Save();
    }

    public void SaveSelectRole(string roleName)
    {
        GetGameData().roleName = roleName;
        Save();
    }

    public void SaveSelectDish(string dishName)
    {
        GetGameData().selectDishName = dishName;
        Save();
    }

    /// <summary>
    /// The rotation is kept as Euler angles, which ResturantRole turns back with Quaternion.Euler.
    /// </summary>
    public void SaveRoleTransform(Vector3 position, Vector3 scale, Quaternion rotation)
    {
        Vector3 euler = rotation.eulerAngles;
        GetGameData().rolePos = new POINT3(position.x, position.y, position.z);
        gameData.roleScale = new POINT3(scale.x, scale.y, scale.z);
        gameData.roleRotate = new POINT3(euler.x, euler.y, euler.z);
        Save();
    }

    public void SaveGold(int gold)
    {
        GetGameData().gold = gold;
        Save();
    }

    public void AddPlayTimes(int times)
    {
        GetGameData().playGameTimes += times;
        Save();
    }

    public void SaveMakeTimeAndAllTime(float makeTime, float allTime)
    {
        GetGameData().makeTime += makeTime;
        gameData.allTime += allTime;
        Save();
    }

    public void InitMakeTimeAndAllTime()
    {
        GetGameData().makeTime = 0;
        gameData.allTime = 0;
        Save();
    }

    public void AddSkyFood(string foodName)
    {
        GetGameData().listSkyFood.Add(foodName);
        Save();
    }

    public void InitSkyFood()
    {
        GetGameData().listSkyFood.Clear();
        Save();
    }
}
