/*
 * Plain data classes for saved state. GameData holds the role's name, state and transform as
 * POINT3 triples, along with the selected dish, the player's Dish menu, gold, timing counters and
 * a list of food names. SystemData carries a version string.
 */
using System.Collections.Generic;

public class POINT3
{
    public float x;
    public float y;
    public float z;

    public POINT3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}
public class Dish
{
    public string name;
    public int price;
    public bool isLock;
    public int curPhase;

    public Dish(string name, int price, bool isLock)
    {
        this.name = name;
        this.price = price;
        this.isLock = isLock;
        // A new dish always starts at phase 0.
        curPhase = 0;
    }
}
public class SystemData
{
    public string DataVersion = "1.0";
}
public class GameData
{
    public string roleName;
    public GameState gameState;
    public POINT3 rolePos;
    public POINT3 roleScale;
    public POINT3 roleRotate;
    public string selectDishName;
    public List<Dish> playerMenu = new List<Dish>();
    public int gold;

    public float makeTime;
    public float allTime;
    public int playGameTimes;

    public List<string> listSkyFood = new List<string>();
}
