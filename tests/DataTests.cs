/*
 * Checks that DataManager values saved in 寿司迷宫 are read back after Play.Restart, and that the init
 * calls zero the time and the dish phase again.
 */
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void SavedStateSurvivesARestartAndEachPhaseAddsItsTime()
    {
        Play.New("寿司迷宫");
        DataManager data = DataManager.Instance;
        data.SaveSelectRole("小鹿");
        data.SaveSelectDish("豆腐");
        data.GetDishData("豆腐").curPhase = 2;
        data.UpdateDishData(data.GetDishData("豆腐"));
        data.SaveRoleTransform(new Vector3(8, 0.28f, 0), new Vector3(-1, 1, 1), Quaternion.Euler(0, 180, 0));
        data.AddSkyFood("虾");
        // Two saves, of 20 and of 40, each with 60, read back as makeTime 60 and allTime 120. So
        // each call adds to both totals rather than replacing them.
        data.SaveMakeTimeAndAllTime(20, 60);
        data.SaveMakeTimeAndAllTime(40, 60);

        Play.Restart("寿司迷宫");
        GameData saved = Play.Data;
        Assert.Equal("小鹿", saved.roleName);
        Assert.Equal(2, DataManager.Instance.GetDishData("豆腐").curPhase);
        Assert.Equal(180, saved.roleRotate.y, 3);
        Assert.Equal(-1, saved.roleScale.x);
        Assert.Equal(new[] { "虾" }, saved.listSkyFood);
        Assert.Equal(60, saved.makeTime);
        Assert.Equal(120, saved.allTime);

        // Both init calls run before the restart, so the zeros read back are what was saved.
        DataManager.Instance.InitMakeTimeAndAllTime();
        DataManager.Instance.InitDish();
        Play.Restart("寿司迷宫");
        Assert.Equal(0, Play.Data.makeTime);
        Assert.Equal(0, DataManager.Instance.GetDishData("豆腐").curPhase);
    }
}
