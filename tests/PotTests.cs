/*
 * Drives the pan-fry, boil and steam scenes through Play with scripted commands, then checks the
 * printed log, object positions, fire sizes and the stove timeline's progress. The command
 * constants build on each other: In places the dumplings, Mark1 switches on and waits past the
 * first mark, Mark2 raises the fire and waits past the second, and Oil drags the oil pot onto the
 * pan. Each test calls Play.New first, so it begins with no saved data. Work is read after each
 * step to see whether the timeline is held at a mark.
 */
using UnityEngine;
using Xunit;

public class PotTests
{
    /// <summary>
    /// Every command ends in a newline so that the constants can be joined; Play.Do splits on it,
    /// so a trailing newline also sends one empty line to Player.Do.
    /// </summary>
    const string In = "wait 0.5\npress 饺子1\npress 饺子2\npress 饺子3\npress 饺子4\nwait 1\n";
    // Cooking reaches the first mark (fire 3) at 3 s, and the second (fire 2 and the oil) at 7 s.
    const string Mark1 = In + "press 开关\nwait 3.2\n";
    /// <summary>
    /// The fire starts at 1, so two raises at the first mark reach the 3 it asks for; the 4 s wait
    /// then brings the time since the switch to 3.2 + 4 = 7.2 s, past the 7 s mark.
    /// </summary>
    const string Mark2 = Mark1 + "press 加火\npress 加火\nwait 4\n";
    /// <summary>
    /// The pot is dragged by the name of its clone, and once it is poured over the pan the clone is
    /// gone.
    /// </summary>
    const string Oil = "down 油壶(Clone)\nmove 煎锅\nup\n";

    /// <summary>
    /// Shared instance of the timeline; the asserts read its progress fraction and whether it is
    /// held at a mark.
    /// </summary>
    static CookDumpling_WorkProgress Work => CookDumpling_WorkProgress.Instance;

    [Fact]
    public void DumplingsPanFryThroughTheFireAndOilPhases()
    {
        Play.New("煎饺子", "煎饺", In);
        Assert.Equal(new Vector3(1.5f, -1, 0), Play.Find("饺子4").transform.position);
        Assert.Equal(new Vector3(5.1f, -3, 0), Play.Find("Tips").transform.position);
        // The pot is dropped at -5 3, away from the pan, so it goes back to 5 1 0; lowering the
        // fire to 2 then meets only the fire half of the second mark.
        Play.Do(Mark2 + "down 油壶(Clone)\nmove -5 3\nup\nwait 0.5\npress 减火\nwait 1");
        Play.Saw("[sound] 煎 (loop)", "煎锅: Cook (loop)", "等待调节火3", "[sound] 闪亮1", "等待调节火2");
        Assert.Equal(new Vector3(5, 1, 0), Play.Find("油壶(Clone)").transform.position);
        Assert.Equal(1.5f, Play.Get<ParticleSystem>("火").shape.radius);
        Assert.Equal(0.7f, Play.Get<MeshRenderer>("锅底").material.color.a, 2);
        Assert.Equal(0.7f, Play.Get<UnityEngine.UI.Image>("饺子1/焦色").color.a, 2);
        // Now the pot is poured over the pan, and the second mark can go on: cooking completes and
        // the frying loop stops.
        Play.Do(Oil + "wait 4");
        Play.Saw("等待调节火2", "加粉末", "[sound] 闪亮1", "完成煎饺子", "[sound stop] 煎");
        Assert.False(Play.Get<ParticleSystem>("火").isPlaying);
        Assert.Equal(0, Engine.Exceptions);
        Play.Do("wait 6");
        Play.Saw("卷轴: 阶段4", "寿司摆盘");
        Assert.Equal(4, DataManager.Instance.GetDishData("煎饺").curPhase);
    }

    [Fact]
    public void TheFireWaitsForTheRightSizeAndOnlyWhileAtAMark()
    {
        // With only 饺子1 pressed, neither the switch nor a raise does anything: progress stays 0,
        // the fire stays 1 and the pan never starts its Cook animation.
        Play.New("煎饺子", "煎饺", "wait 0.5\npress 饺子1\nwait 1\npress 开关\npress 加火\nwait 1");
        Assert.Equal(0, Work.GetProgress());
        Assert.Equal(1, CookDumpling_FireProgress.Instance.GetFireSize());
        Play.NotSaw("煎锅: Cook");
        Play.New("煎饺子", "煎饺", Mark1 + "press 减火\nwait 1");
        Assert.True(Work.IsWait());
        // Held at the first mark, progress reads 0.3, the 3 s mark at the 0.1 per second that the
        // 0.7 seen at the 7 s mark also gives.
        Assert.Equal(0.3f, Work.GetProgress(), 2);
        Assert.Equal(new Vector3(5.1f, 2, 0), Play.Find("Tips").transform.position);
        // Once the size 3 asked for is reached the wait ends, so the raise after the 1 s wait no
        // longer moves the fire, and progress goes from 0.3 to about 0.4.
        Play.Do("press 加火\npress 加火\npress 加火\nwait 1\npress 加火");
        Assert.False(Work.IsWait());
        Assert.Equal(3, CookDumpling_FireProgress.Instance.GetFireSize());
        Assert.Equal(0.4f, Work.GetProgress(), 1);
    }

    [Fact]
    public void AnOilPhaseWaitsForBothTheFireAndTheOilInEitherOrder()
    {
        // Oil first: the pot is gone, but with the fire still at 3 the second mark keeps waiting
        // until 减火 lowers it to 2.
        Play.New("煎饺子", "煎饺", Mark2 + Oil + "wait 2");
        Assert.True(Work.IsWait());
        Assert.True(Play.Find("油壶(Clone)") == null);
        Play.Do("press 减火\nwait 1");
        Assert.Equal(0.8f, Work.GetProgress(), 1);

        // Fire first: IsWait is already false, yet progress stays at 0.7 and only reaches about
        // 0.8 after the oil has been poured.
        Play.New("煎饺子", "煎饺", Mark2 + "press 减火\nwait 1");
        Assert.False(Work.IsWait());
        Assert.Equal(0.7f, Work.GetProgress(), 2);
        Play.Do(Oil + "wait 1.8");
        Assert.Equal(0.8f, Work.GetProgress(), 1);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void SavedShrimpAreTappedIntoThePanAndBoilThroughEachPhase()
    {
        // The shrimp are saved into the fresh data, and Restart keeps that data, so the scene
        // opens with two shrimp to tap.
        Play.New("煮虾", "白灼虾");
        DataManager.Instance.AddSkyFood("虾");
        DataManager.Instance.AddSkyFood("虾");
        // The two clicks at x 8 each tap one shrimp into the pot (one 摆1 sound each); after that
        // the fire is set for the mark at size 4 and then lowered for the mark at size 2.
        Play.Restart("煮虾", "白灼虾", "wait 0.5\nclick 8 2\nclick 8 0\nwait 1\npress 开关\nwait 3.2\npress 减火\n"
            + "press 加火\npress 加火\npress 加火\npress 加火\nwait 4\npress 减火\npress 减火\nwait 4");
        Play.Saw("[sound] 摆1", "[sound] 摆1", "汤锅: Cook (loop)", "等待调节火4", "虾(Clone): 变红", "等待调节火2", "虾(Clone): 煮熟", "汤锅: Idle");
        GameObject shrimp = Play.Find("虾(Clone)");
        Assert.Equal(new Vector3(-1.5f, 0, 0), shrimp.transform.position);
        Assert.Equal("半熟", shrimp.transform.parent.name);
        // Boiling never plays the frying sound.
        Play.NotSaw("[sound] 煎");
        Assert.Equal(0, Engine.Exceptions);
        Play.Do("wait 6");
        Play.Saw("卷轴: 阶段3", "寿司摆盘");
    }

    [Fact]
    public void SteamedDumplingsFogTheLidUntilTheStainsAreScrubbed()
    {
        // The three pressed dumplings are removed from the scene, and the lid's animation plays.
        Play.New("蒸饺子", "蒸饺", "wait 0.5\npress 饺子1\npress 饺子2\npress 饺子3\nwait 1");
        Assert.True(Play.Find("饺子1") == null);
        Assert.True(Play.Get<Animation>("盖子").isPlaying);
        // Scrubbing at 2 1 touches no stain: no 刷1 sound is played, and 禁止, the fog and the finger
        // tip all stay shown.
        Play.Do("press 开关\nwait 0.2\ndown 刷子\nmove 2 1 0.3\nup\nwait 1");
        Play.NotSaw("刷1");
        Assert.True(Play.Find("禁止").activeSelf);
        Assert.True(Play.Find("雾").activeSelf);
        Assert.True(Play.Find("FingerTips").activeSelf);
        // One drag across all three stains plays 刷1 once for each stain, removes the fog and hides
        // 禁止.
        Play.Do("down 刷子\nmove 污渍1\nmove 污渍2\nmove 污渍3\nup\nwait 1.2");
        Play.Saw("[sound] 刷1", "[sound] 刷1", "[sound] 刷1");
        Assert.True(Play.Find("雾") == null);
        Assert.False(Play.Find("禁止").activeSelf);
        Play.Do("wait 2\npress 减火\nwait 1");
        Assert.True(Work.IsWait());
        Play.Do("press 加火\npress 加火\npress 加火\nwait 6");
        Play.Saw("等待调节火3", "[sound] 闪亮1", "完成煎饺子", "[sound] 完成");
        Assert.Equal(0, Engine.Exceptions);
        Play.Do("wait 6");
        Play.Saw("卷轴: 阶段4", "寿司摆盘");
    }
}
