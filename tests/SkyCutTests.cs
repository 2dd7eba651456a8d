/*
 * Cuts the foods that fly up in 空中切菜, where each food is cut by two taps. A cut food is saved to
 * listSkyFood and its icon turns white, while a food that hits the floor is lost and its icon
 * turns gray.
 */
using UnityEngine;
using Xunit;

public class SkyCutTests
{
    [Fact]
    public void TwoTapsCutAFlyingFoodAndLightAnIcon()
    {
        // Two taps 0.2 s apart cut one food.
        string cut = "click 茄子(Clone)\nwait 0.2\nclick 茄子(Clone)\n";
        // After one cut and a single tap on the next food, two food objects are left.
        Play.New("空中切菜", "炸虾", "wait 0.6\n" + cut + "wait 2\nclick 茄子(Clone)\nwait 0.2");
        Assert.Equal(2, Foods());
        Play.Do("click 茄子(Clone)\nwait 3");
        Play.Saw("[sound] 飞", "茄子(Clone)/切: 切1", "[sound] 空中切东西", "切: 切2", "制作完毕", "[sound] 闪亮1",
            "切: 切1", "切: 切2", "制作完毕", "[sound] 闪亮1", "完成", "开始获取当前菜式");
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("图标2").color);
        Assert.Equal(new[] { "茄子", "茄子" }, Play.Data.listSkyFood);
        Assert.Equal(0, Foods());
        Play.Do("wait 4");
        Play.Saw("卷轴: 阶段3", "[scene] ", "挂蛋液");
        Assert.Equal(0, Engine.Exceptions);
    }

    /// <summary>
    /// Counts objects from Engine.Objects rather than GameObject.Find, so the count does not depend
    /// on them being active.
    /// </summary>
    static int Foods() => Engine.Objects().FindAll(o => o.GetComponent<SkyFood_FoodController>() != null).Count;

    [Fact]
    public void AFoodThatFallsToTheFloorIsLost()
    {
        Play.New("空中切菜", "炸虾", "wait 0.6\nclick 茄子(Clone)");
        GameObject food = Play.Find("茄子(Clone)");
        Play.Do("wait 3");
        Assert.True(food == null);
        Assert.Empty(Play.Data.listSkyFood);
        Assert.Equal(Color.gray, Play.Get<SpriteRenderer>("图标1").color);
    }
}
