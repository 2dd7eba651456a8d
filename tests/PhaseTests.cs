/*
 * Uses six 砧板 taps in 剁菜 to finish a phase, then checks what follows. This covers the timer text,
 * the zoom and the 彩带1 particles, the saved phase and times, the three-second countdown, the ad
 * request after phase 2, the move to the restaurant after the last phase, and the pause panel
 * buttons.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PhaseTests
{
    static readonly string Chop = string.Concat(Enumerable.Repeat("click 砧板\n", 6));

    [Fact]
    public void FinishedPhaseRecordsItsTimeZoomsAndLoadsTheNextPhase()
    {
        Play.New("剁菜", "煎饺", "wait 1.5");
        Assert.False(Play.Find("遮罩").activeSelf);
        Assert.Equal("00:01", Play.Get<Text>("时间").text);
        Play.Do(Chop + "wait 0.6");
        Assert.True(Camera.main.orthographicSize <= 4.5f);
        Assert.True(Play.Get<ParticleSystem>("彩带1").isPlaying);
        Play.Do("wait 1.6");
        Play.Saw("[sound] 完成", "卷轴: 阶段2", "开始倒计时3秒");
        Assert.False(Play.Find("关闭").activeSelf);
        Assert.Equal(2, DataManager.Instance.GetDishData("煎饺").curPhase);
        Assert.Equal(60, Play.Data.allTime);
        // The phase's elapsed time is saved. Starting at 1.5 seconds, it lands between 1.5 and 2,
        // with allTime at 60.
        Assert.InRange(Play.Data.makeTime, 1.5f, 2f);
        Play.NotSaw("ShowOppoAD");
        Play.Do("wait 4.1");
        Play.Saw("开始倒计时3秒", "包饺子");
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void PhaseTwoAsksForAnAdAndTheLastPhaseSendsTheMealToTheRestaurant()
    {
        Play.New("剁菜", "煎饺");
        // The phase set before the taps picks the branch: 2 asks for an ad and shows 阶段3.
        DataManager.Instance.GetDishData("煎饺").curPhase = 2;
        Play.Do("wait 0.1\n" + Chop + "wait 2.2");
        Play.Saw("当前步骤是2", "[android] ShowOppoAD()", "卷轴: 阶段3");

        Play.New("剁菜", "煎饺");
        // Phase 4 ends the dish, saves onGameFinished, hides 卷轴 and loads 餐馆内部 about 3 seconds
        // later.
        DataManager.Instance.GetDishData("煎饺").curPhase = 4;
        Play.Do("wait 0.1\n" + Chop + "wait 2.2");
        Play.Saw("全部阶段完成，2秒后返回餐馆上菜");
        Assert.Equal(GameState.onGameFinished, Play.Data.gameState);
        Assert.False(Play.Find("卷轴").activeSelf);
        Play.Do("wait 3.1");
        Play.Saw("[scene] 餐馆内部");
    }

    [Fact]
    public void PauseStopsTimeAndTapsThenReplayAndReturnLoadScenes()
    {
        // While paused, timeScale is 0 and a 砧板 tap plays no 切 sound.
        Play.New("剁菜", "煎饺", "wait 0.5\npress 暂停\nclick 砧板");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Play.Find("暂停面板").activeSelf);
        Assert.False(Play.Find("暂停").activeSelf);
        Play.NotSaw("[sound] 切");
        Play.Do("press 继续\nclick 砧板");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Play.Find("暂停面板").activeSelf);
        Play.Saw("[sound] Level2Button", "[sound] 切");
        Play.Do("press 暂停\npress 重玩\nwait 1.1");
        Play.Saw("[sound] 切", "[scene] 剁菜");
        Play.Do("wait 0.2\npress 暂停\npress 返回\nwait 1.1");
        Play.Saw("[scene] 剁菜", "[scene] 寿司游戏入口");
    }
}
