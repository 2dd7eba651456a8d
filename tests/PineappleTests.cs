/*
 * Fill clicks 肉末碗 and swipes down over the pineapple, and three fills finish the phase and show
 * 阶段4. Roasting needs the tray pushed in, the door swiped shut and then 开关; after that, 指针 turns
 * and the sprites change.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// 做菠萝 and 烤菠萝: filling the pineapple by swipes and roasting it.
public class PineappleTests
{
    const string Fill = "click 肉末碗\nwait 1\ndown 0 0.9\nmove 0 -1.5 0.5\nup\nwait 2.5\n";

    [Fact]
    public void ThreePineapplesAreFilledOneAfterAnother()
    {
        // Dragging 馅 upward does not fill: 馅 stays shown and 菠萝壳 stays hidden.
        Play.New("做菠萝", "菠萝饭", "wait 0.5\nclick 肉末碗\nwait 1\ndown 馅\nmove 0 2\nup\nwait 0.5");
        Play.NotSaw("菠萝(Clone): 填好");
        Assert.True(Play.Find("馅").activeSelf);
        Assert.False(Play.Find("菠萝壳").activeSelf);
        Play.Do("down 0 0.9\nmove 0 -1.5 0.5\nup\nwait 2.5\n" + Fill + Fill + "wait 1");
        // The regex counts three 填好 entries, each with 制作完毕 two log lines later.
        Assert.Equal(3, Regex.Matches(Play.Log, "菠萝\\(Clone\\): 填好\n.*\n.*\n制作完毕").Count);
        Play.Saw("完成", "当前菜式菠萝饭", "[armature] UI/卷轴面板/卷轴: 阶段4");
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("图标3").color);
        Assert.False(Play.Get<Animation>("菠萝(Clone)").isPlaying);
        Assert.True(Play.Data.makeTime > 0);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void ThePineappleRoastsOnlyOnceTheDoorIsShut()
    {
        // 开关 pressed with the door open plays 按钮 but does not start roasting, and 手 keeps showing.
        Play.New("烤菠萝", "菠萝饭", "wait 0.5\ndown 盘沿\nmove 0 -1 0.5\nup\nwait 0.5\npress 开关");
        Play.Saw("放好", "[sound] 摆1", "[sound] 按钮");
        Play.NotSaw("开始烤");
        Assert.True(Play.Find("手").activeSelf);
        Play.Do("down 烤箱门\nmove 0 -1.5 0.5\nup\nwait 1.5");
        Assert.False(Play.Find("手").activeSelf);
        Assert.Equal(Play.Get<RoastBox>("烤箱").spClose, Play.Get<SpriteRenderer>("烤箱").sprite);
        Play.Do("press 开关\nwait 5");
        // Five seconds into the roast, 指针 points near 270 degrees. About five more end it with
        // 时间到了, the roasted sprite and the open oven sprite.
        Assert.InRange(Play.Find("指针").transform.eulerAngles.z, 268, 271);
        Play.Do("wait 5.2");
        Play.Saw("关门/门: 关好", "制作完毕", "[sound] 完成", "开始烤", "时间到了", "当前菜式菠萝饭");
        Assert.Equal(Play.Get<Roast_PineappleBox>("菠萝").spRoast, Play.Get<SpriteRenderer>("菠萝").sprite);
        Assert.Equal(Play.Get<RoastBox>("烤箱").spOpen, Play.Get<SpriteRenderer>("烤箱").sprite);
        Assert.True(Play.Data.makeTime > 0);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void ATrayLetGoEarlySlidesBackAndTheDoorStaysShutToTouches()
    {
        // A drag toward -2.5 is released without placing, so the tray is back at y -3 and no 烤箱门
        // is found yet.
        Play.New("烤菠萝", "菠萝饭", "wait 0.5\ndown 盘沿\nmove 0 -2.5 0.3\nup\nwait 0.5");
        Assert.Equal(-3, Play.Find("烤盘").transform.position.y, 3);
        Assert.Null(GameObject.Find("烤箱门"));
        // A drag toward -1.5 places the tray, disables 盘沿's collider and brings in 烤箱门.
        Play.Do("down 盘沿\nmove 0 -1.5 0.3\nup\nwait 0.3");
        Play.Saw("放好");
        Assert.False(Play.Get<BoxCollider2D>("盘沿").enabled);
        Assert.NotNull(GameObject.Find("烤箱门"));
    }
}
