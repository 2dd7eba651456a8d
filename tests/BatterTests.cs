/*
 * Xunit facts that run the 挂蛋液 stage for 炸虾 through Play scripts, whose lines wait seconds, press
 * a named object or point, move to an object or point, release, or click. Each fact checks the
 * printed lines in order with Saw, or their absence with NotSaw, then checks objects and
 * Engine.Exceptions. Play.New starts a run, and Play.Do continues the same run, so state carries
 * from one step to the next. Sauces and Eggs are shared script prefixes, so a later fact begins at
 * a later stage without repeating earlier input.
 */
using UnityEngine;
using Xunit;

public class BatterTests
{
    const string Sauces = "wait 0.5\ndown 酱油(Clone)\nmove 锅\nup\nwait 2.5\ndown 面粉(Clone)\nmove 锅\nup\n";
    // Seeded throws: the first egg is over the bowl 5.1 s after the last sauce, the next 4.2 s after.
    const string Eggs = Sauces + "wait 5.1\nclick 鸡蛋(Clone)\nwait 4.2\nclick 鸡蛋(Clone)\nwait 2.2\n";
    /// <summary>
    /// The stroke passes left, top, right, bottom, left, top around the bowl, which is clockwise.
    /// The stroke tried first in the stirring fact goes left, bottom, right, which is
    /// counter-clockwise.
    /// </summary>
    const string Stir = "down -2 -0.9\nmove 0 1\nmove 2 -0.9\nmove 0 -3\nmove -2 -1.1\nmove 0 1\nup\nwait 1.5\n";

    [Fact]
    public void SaucesPourIntoThePotAndABottleDroppedBesideGlidesBack()
    {
        // The soy-sauce bottle is released at (0, 4), away from the pot, and half a second later
        // it must be back at (5, 1).
        Play.New("挂蛋液", "炸虾", "wait 0.5\ndown 酱油(Clone)\nmove 0 4\nup\nwait 0.5");
        Assert.Equal(new Vector3(5, 1, 0), Play.Find("酱油(Clone)").transform.position);
        Play.NotSaw("加粉末");
        // After only 0.7 s the pour message must not have been printed yet; it appears in the Saw
        // list once the longer wait has run.
        Play.Do("down 酱油(Clone)\nmove 锅\nup\nwait 0.7");
        Play.NotSaw("加酱油");
        Play.Do("wait 1.2\ndown 面粉(Clone)\nmove 锅\nup\nwait 3");
        Play.Saw("[sound] 加粉末", "锅: 加酱油", "[sound] 加粉末", "锅: 加面粉", "酱料全部加完", "锅: Idle", "食物飞的音效");
        Assert.False(Play.Find("加酱").activeSelf);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void EggsTappedOverTheBowlBreakIntoItAndOthersBreakAndComeAgain()
    {
        Play.New("挂蛋液", "炸虾", Sauces + "wait 3.1\nclick 鸡蛋(Clone)\nwait 1.1");
        Play.Saw("播放鸡蛋碎掉动画", "鸡蛋(Clone): Put", "食物飞的音效");
        Play.Do("wait 2\nclick 鸡蛋(Clone)\nwait 5.1\nclick 鸡蛋(Clone)\nwait 2.2");
        Play.Saw("播放打鸡蛋动画", "沾蛋液", "碗: 打蛋1", "食物飞的音效", "播放打鸡蛋动画", "碗: 打蛋2", "鸡蛋全部打完");
        Assert.True(Play.Find("打蛋") == null);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void AnEggLeftToFlyOnBreaksAtTheWall()
    {
        Play.New("挂蛋液", "炸虾", Sauces + "wait 2.1");
        GameObject first = Play.Find("鸡蛋(Clone)");
        Play.Do("wait 12");
        // Unity-style == counts a destroyed object as null, so this passes once the first egg has
        // been destroyed at the wall, while a new egg exists.
        Assert.True(first == null);
        Assert.NotNull(Play.Find("鸡蛋(Clone)"));
        Play.NotSaw("播放鸡蛋碎掉动画");
        Play.NotSaw("打蛋1");
    }

    [Fact]
    public void StirringClockwiseRoundTheBowlMixesTheEggs()
    {
        Play.New("挂蛋液", "炸虾", Eggs);
        Assert.True(Play.Find("搅拌区").activeSelf);
        Assert.True(Play.Find("FingerTips").activeSelf);
        // Against the clock nothing is stirred.
        Play.Do("down -2 -1.1\nmove 0 -3\nmove 2 -1.1\nup\nwait 1");
        Play.NotSaw("搅拌完成");
        Play.Do(Stir);
        Play.Saw("点中", "碗: 搅拌完成", "[sound] 刺", "制作完毕");
        Assert.True(Play.Find("搅拌") == null);
        Assert.False(Play.Find("FingerTips").activeSelf);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void EachSkyFoodIsBatteredAndFriedOnlyOnceEverySlotIsFull()
    {
        Play.New("挂蛋液", "炸虾");
        foreach (string food in new[] { "虾", "虾", "茄子", "南瓜" }) DataManager.Instance.AddSkyFood(food);
        // The four sky foods are added to DataManager first, and Restart then starts the stage
        // again, so the run begins with them.
        Play.Restart("挂蛋液", "炸虾", Eggs + Stir + "click 7 2\nclick 7 0\nclick 7 -2\nwait 0.5\nclick -4.5 -2\nwait 0.5");
        Play.Saw("[sound] 摆放装饰", "[sound] 摆放装饰", "[sound] 按钮", "[sound] 摆放菜品");
        SpriteRenderer first = Play.Get<SpriteRenderer>("虾肉(Clone)");
        Assert.Equal(1, first.color.a);
        Play.Do("click 7 -4\nwait 0.5\nclick -4.5 -2");
        Assert.Equal(0.7f, first.color.a);
        Assert.Equal(0.9f, first.transform.localScale.x, 3);
        Play.Do("click -4.5 -2\nclick -1.5 -2\nclick -1.5 -2\nclick 1.5 -2\nclick 1.5 -2\nclick 4.5 -2\nclick 4.5 -2\nwait 3.5");
        Play.Saw("1秒后上浮", "开始上浮", "悬浮完毕", "悬浮完毕", "悬浮完毕", "悬浮完毕", "完成本小游戏");
        Assert.Equal(1, first.transform.localScale.x, 3);
        Assert.Equal(0, Engine.Exceptions);
        Play.Do("wait 6");
        Play.Saw("卷轴: 阶段4", "寿司摆盘");
        Assert.Equal(4, DataManager.Instance.GetDishData("炸虾").curPhase);
    }
}
