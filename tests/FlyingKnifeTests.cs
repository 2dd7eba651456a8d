/*
 * Plays 飞刀切菜 for 菠萝饭 by dragging 刀 down and up, and checks the cut and fail animations, the sounds
 * and the knife's lower limit.
 */
using UnityEngine;
using Xunit;

public class FlyingKnifeTests
{
    /// <summary>
    /// Down and Up are drag scripts that move 刀 downward or upward. Down takes 0.4 seconds.
    /// </summary>
    const string Down = "down 刀\nmove 0 -2.5 0.4\nup\n", Up = "down 刀\nmove 0 2.5\nup\n";

    [Fact]
    public void TheKnifeCutsTheFoodWhereItStops()
    {
        Play.New("飞刀切菜", "菠萝饭", "wait 1\n" + Down + "wait 1.2\n" + Up + "wait 1\n" + Down + "wait 7.5");
        Play.Saw("播放切割动画", "菠萝动画: 切开", "刀动画: Cut", "[sound] 切", "[sound] 闪亮1", "菠萝动画: Idle_before",
            "菠萝动画: 切开", "[sound] 闪亮1", "完成", "卷轴: 阶段2", "[scene] ", "炒菠萝饭");
        Play.NotSaw("撞击");
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void MeetingTheFoodInFlightKnocksItBackAndTheKnifeStaysWithinItsRange()
    {
        // A 0.1-second drag toward -9 meets the food in flight and leaves 刀 at y -3, its lowest
        // position. The FingerTips hint shows and then hides.
        Play.New("飞刀切菜", "菠萝饭", "wait 0.2\nshow FingerTips\ndown 刀\nshow FingerTips\nmove 0 -9 0.1\nup\nwait 0.6");
        Play.Saw("FingerTips: active", "FingerTips: inactive", "播放失败动画", "菠萝动画: 撞到", "[sound] 撞击");
        Assert.Equal(-3, Play.Find("刀").transform.position.y);
        Assert.True(Play.Find("失败").activeSelf);
        Play.Do(Up + "wait 1");
        Play.Saw("菠萝动画: Idle_before");
        Assert.False(Play.Find("失败").activeSelf);
        Assert.Equal(Color.gray, Play.Get<SpriteRenderer>("图标1").color);
    }
}
