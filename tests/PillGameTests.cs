/*
 * Plays 收集药丸 by holding 按压区 for a chosen time through Shot. A 0.9-second hold lands in the box and
 * wins, while a 0.5-second hold falls short and costs a chance. Level, chances and stars are read
 * from Text objects and PlayerPrefs, and the pause, retry, replay and return buttons are pressed
 * between shots.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PillGameTests
{
    /// Waits for the box and the needle, holds the needle for that long, lets go and waits.
    static string Shot(string hold, string after = "4") => $"wait 2.6\ndown 按压区\nwait {hold}\nup\nwait {after}\n";

    [Fact]
    public void AHeldShotCollectsTheStarLandsInTheBoxAndReplayBringsTheNextLevel()
    {
        Play.New("收集药丸", null, Shot("0.9"));
        Play.Saw("[armature] 针筒: Load1", "[sound] 碰1", "[armature] 针筒: Draw", "[armature] 针筒: Shoot", "[sound] Bo",
            "入框(Clone): Idle", "timeScale = 0 success");
        Assert.Single(Play.Log.Split("入框(Clone): Idle").Skip(1));
        // A 0.9-second hold shows 36% in 力度栏, and the win leaves two chances and one star on level
        // 1.
        Assert.Equal("36%", Play.Find("力度栏").GetComponentInChildren<Text>().text);
        Assert.Equal("当前关卡：1", Play.Get<Text>("当前关卡").text);
        Assert.Equal("    机会：2", Play.Get<Text>("剩余机会").text);
        Assert.Equal("1", Play.Get<Text>("获得星星").text);
        Play.Do("press 再玩\nwait 1.2");
        Assert.NotNull(GameObject.Find("关卡2(Clone)"));
        Assert.Equal("2", Play.Get<Text>("关卡").text);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void ShortShotsShakeTheCameraOnTheFloorUntilTheFailPanel()
    {
        Play.New("收集药丸", null, Shot("0.5", "1.1"));
        // Each miss logs the chances left as temp===2, 1 and then 0. The camera's move bool is on
        // after the first miss and off again later.
        Play.Saw("temp===2");
        Assert.True(Camera.main.GetComponent<Animator>().GetBool("move"));
        Play.Do("wait 0.5\n" + Shot("0.5") + Shot("0.5"));
        Assert.False(Camera.main.GetComponent<Animator>().GetBool("move"));
        Play.Saw("temp===2", "[armature] 针筒: Load2", "temp===1", "[armature] 针筒: Load3", "temp===0", "timeScale = 0 fail");
        Assert.True(Play.Find("失败面板").activeInHierarchy);
        Assert.False(Play.Find("暂停").activeSelf);
        // Three misses show the fail panel, hide 暂停 and keep Level at 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void PauseStopsTimeTheReplayPopupRestartsTheLevelAndTheSecondWinAsksForAnAd()
    {
        Play.New("收集药丸", null, "wait 0.5\npress 暂停\nwait 1");
        Assert.Equal(0, Time.timeScale);
        float x = Play.Find("关卡1(Clone)").transform.position.x;
        Play.Do("press 继续\nwait 0.1");
        Assert.False(Play.Find("暂停面板").activeInHierarchy);
        Assert.True(Play.Find("关卡1(Clone)").transform.position.x < x);

        // 重来 confirmed with 确定 reloads the needle at Load1 and sets basicChances back to 3.
        Play.Do(Shot("0.5", "2") + "press 重来\npress 确定\nwait 3");
        Play.Saw("temp===2", "[armature] 针筒: Load2", "[armature] 针筒: Load1");
        Assert.Equal(3, PlayerPrefs.GetInt("basicChances"));

        // There are two wins, and the second, with the pill play count at 1, asks for exactly one
        // ad before returning to the entry scene.
        Play.Do(Shot("0.9") + "press 再玩\nwait 1.2\n" + Shot("0.9") + "press 返回\nwait 1.2");
        Play.Saw("药丸游玩次数为1", "正式弹插屏广告", "[android] ShowOppoAD", "[scene] 寿司游戏入口");
        Assert.Single(Play.Log.Split("ShowOppoAD").Skip(1));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void LevelsStartAndStopTheirPartsAWinOnTheLastChanceGivesThreeAndLevel21IsLevel1()
    {
        Play.New("寿司迷宫");
        // Level in PlayerPrefs chooses the layout. At 8, a miss sets 阻挡's move bool, and a win on
        // the last chance leaves no Animator on 阻挡 (1) and shows three chances again.
        PlayerPrefs.SetInt("Level", 8);
        Play.Restart("收集药丸", null, Shot("0.5"));
        Assert.True(Play.Get<Animator>("阻挡").GetBool("move"));
        Play.Do(Shot("0.5") + Shot("0.9", "1.8"));
        Assert.Null(Play.Get<Animator>("阻挡 (1)"));
        Play.Do("wait 2");
        Assert.Equal("    机会：3", Play.Get<Text>("剩余机会").text);

        PlayerPrefs.SetInt("Level", 17);
        Play.Restart("收集药丸", null, Shot("0.9", "1.8"));
        // At level 17, a win leaves 砖 with all constraints frozen.
        Assert.Equal(RigidbodyConstraints2D.FreezeAll, Play.Get<Rigidbody2D>("砖").constraints);

        // Level 21 loads 关卡1 and writes Level back as 1.
        PlayerPrefs.SetInt("Level", 21);
        Play.Restart("收集药丸", null, "wait 0.1");
        Assert.NotNull(GameObject.Find("关卡1(Clone)"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void AWinThrowsSixSparksRightAndLeftThatSwapTheirParticlesInTheBand()
    {
        Play.New("收集药丸", null, Shot("0.9", "4.3"));
        var sparks = Engine.Objects().Where(o => o.name == "礼花(Clone)").ToList();
        // The win throws six 礼花 sparks that alternate right and left by the sign of their x
        // velocity. At 4.3 seconds the first shows 绽放 playing and 拖尾 stopped.
        Assert.Equal(new[] { 1, -1, 1, -1, 1, -1 }, sparks.Select(s => System.Math.Sign(s.GetComponent<Rigidbody2D>().velocity.x)));
        Assert.False(sparks[0].transform.Find("拖尾").GetComponent<ParticleSystem>().isPlaying);
        Assert.True(sparks[0].transform.Find("绽放").GetComponent<ParticleSystem>().isPlaying);
        Play.Do("wait 2");
        // Each spark plays one 飞 and one 完成 sound, and all of them are gone two seconds later.
        Assert.Equal(6, Play.Log.Split("[sound] 飞").Length - 1);
        Assert.Equal(6, Play.Log.Split("[sound] 完成").Length - 1);
        Assert.DoesNotContain(Engine.Objects(), o => o.name == "礼花(Clone)");
    }
}
