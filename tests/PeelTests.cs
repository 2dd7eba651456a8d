/*
 * Plays 剥虾. 刷子 is dragged over both stains and 剥壳肉 is then dragged aside. Each finished shrimp
 * adds 虾 to listSkyFood.
 */
using UnityEngine;
using Xunit;

public class PeelTests
{
    const string Scrub = "down 刷子\nmove 污渍1\nmove 污渍2\nup\nwait 2\n";

    [Fact]
    public void EachShrimpIsScrubbedThenPeeledAndSaved()
    {
        string peel = "down 剥壳肉\nmove 3 0 0.4\nup\nwait 3\n";
        Play.New("剥虾", "炸虾", "wait 1\n" + Scrub + peel + Scrub + peel + "wait 4");
        Play.Saw("[sound] 刷1", "[sound] 刷1", "点中剥壳肉", "剥壳肉: 剥", "[sound] 剥虾", "剥壳肉: 剥完", "完成",
            "[sound] 刷1", "[sound] 剥虾", "完成", "卷轴: 阶段2", "[scene] 空中切菜");
        Assert.Equal(new[] { "虾", "虾" }, Play.Data.listSkyFood);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void AShrimpStaysUntilEveryStainIsScrubbedAndWithNoShellItIsSavedItself()
    {
        Play.New("剥虾", "白灼虾", "wait 1\nshow FingerTips\ndown 刷子\nmove 污渍1\nup\nwait 2");
        Play.Saw("[show] FingerTips: active", "[sound] 刷1");
        // With 污渍2 left, the brush returns to (3,0) and the shrimp waits. 污渍1 is hidden and 泡沫
        // shows.
        Assert.Equal(new Vector3(3, 0, 0), Play.Find("刷子").transform.position);
        Assert.False(Play.Find("污渍1").activeSelf);
        Assert.True(Play.Find("泡沫").activeSelf);

        // 白灼虾 needs no peel drag: scrubbing alone finishes each shrimp, saves two 虾 and loads 煮虾.
        Play.Do("down 刷子\nmove 污渍2\nup\nwait 2.5\n" + Scrub + "wait 6");
        Assert.Equal(new[] { "虾", "虾" }, Play.Data.listSkyFood);
        Play.Saw("卷轴: 阶段2", "[scene] ", "煮虾");
    }
}
