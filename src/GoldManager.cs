/*
 * Holds the gold count: Start loads it from saved game data, and AddGold adds to it, refreshes the
 * text label and saves the new total.
 */
using UnityEngine;
using UnityEngine.UI;

public class GoldManager : Singleton<GoldManager>
{
    public Image imageGold;
    public Text textGoldNum;

    private int gold;

    // Use this for initialization
    void Start()
    {
        gold = Singleton<DataManager>.Instance.GetGameData().gold;
        RerushGold();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void RerushGold()
    {
        textGoldNum.text = gold.ToString();
    }

    public void AddGold(int num)
    {
        gold += num;
        RerushGold();
        Singleton<DataManager>.Instance.SaveGold(gold);
    }
}
