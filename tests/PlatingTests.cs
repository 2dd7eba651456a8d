/*
 * Plays 寿司摆盘: each ornament is dragged to its spot and then 菜品 goes to 菜品位. Foods reads the first
 * child name of every container's sushiToEat. A plain dish fills the containers with its own name,
 * while 炸虾 takes its food from the saved sky food, which is then eaten in the restaurant.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// 寿司摆盘: ornaments onto their spots, the dish's food kept in its containers and eaten from them.
public class PlatingTests
{
    /// <summary>
    /// Rest places 装饰 (1) and then 菜品; each test places the first 装饰 itself.
    /// </summary>
    const string Rest = "down 装饰 (1)\nmove 装饰 (1)位\nup\nwait 1\ndown 菜品\nmove 菜品位\nup\n";

    static string[] Foods() => Object.FindObjectOfType<SushiContainers>().objContainers.Select(c => c.sushiToEat.transform.GetChild(0).name).ToArray();

    [Fact]
    public void OrnamentsGoOnTheirSpotsAndTheFoodIsKeptForTheGuest()
    {
        // While 装饰 is held over the wrong spot, the guide line shows. Released there, it goes back
        // to (5,3) and 菜品图标 stays gray.
        Play.New("寿司摆盘", "豆腐", "wait 0.5\ndown 装饰\nmove 装饰 (1)位");
        Assert.True(Play.Find("装饰引导线").activeSelf);
        Play.Do("up\nwait 0.5");
        Assert.False(Play.Find("装饰引导线").activeSelf);
        Assert.Equal(new Vector3(5, 3, 0), Play.Find("装饰").transform.position);
        Assert.Equal(Color.gray, Play.Get<SpriteRenderer>("菜品图标").color);
        Play.Do("down 装饰\nmove 装饰位\nup\nwait 1");
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("菜品图标").color);
        // Once placed, 装饰位 is gone and Tips no longer holds a 装饰 child.
        Assert.Null(Play.Find("装饰位"));
        Assert.Null(Play.Find("Tips").transform.Find("装饰"));
        Assert.Equal(new[] { "豆腐", "豆腐", "豆腐" }, Foods());
        Play.Do(Rest + "wait 7");
        Play.Saw("创建预制体餐盒(Clone)", "摆好装饰", "[sound] 摆放装饰", "摆好装饰 (1)", "[sound] 摆放装饰", "摆好菜品", "当前菜式豆腐",
            "[sound] 摆放菜品", "全部阶段完成", "将寿司放回盘内", "[scene] 餐馆内部");
        Assert.Equal(new[] { "豆腐", "豆腐", "豆腐" }, Foods());
        Assert.True(Play.Data.makeTime > 0);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void AShrimpMealIsEatenFromItsContainers()
    {
        Play.New("寿司迷宫");
        DataManager data = DataManager.Instance;
        data.SaveSelectRole("小狗");
        data.SaveRoleTransform(new Vector3(8, 0.28f, 0), Vector3.one, Quaternion.identity);
        foreach (string food in new[] { "鱼", "虾", "虾", "茄子", "南瓜" }) data.AddSkyFood(food);
        Play.Restart("寿司摆盘", "炸虾", "wait 0.5\ndown 装饰\nmove 装饰位\nup\nwait 1\n" + Rest + "wait 4.5");
        // From 鱼, 虾, 虾, 茄子 and 南瓜, the containers get the 虾, 虾 and 茄子 clones.
        Assert.Equal(new[] { "虾(Clone)", "虾(Clone)", "茄子(Clone)" }, Foods());
        Play.Do("wait 1.8");
        // 1.8 seconds later, containers 2 and 3 sit at x 9 and x 11, and two 食物 objects exist.
        Assert.Equal(new Vector3(9, 0, 0), Play.Find("容器2").transform.position);
        Assert.Equal(new Vector3(11, 0, 0), Play.Find("容器3").transform.position);
        Assert.Equal(2, Engine.Objects().Count(o => o.name == "食物"));
        Play.Do("wait 3.5");
        Play.Saw("[scene] 餐馆内部", "移动到盘中,激活动画器", "吃: Eat", "吃: Eat", "吃: Eat", "吃完,开始评价", "吃: Delicious", "[sound] 金币出现");
        // After three Eat entries the containers are destroyed, three coins appear and the dish
        // phase is reset.
        Assert.Null(Object.FindObjectOfType<SushiContainers>());
        Assert.Equal(3, Engine.Objects().Count(o => o.name == "金币(Clone)"));
        Assert.Equal(0, DataManager.Instance.GetDishData("炸虾").curPhase);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void AReplayedPlatingNeedsEveryOrnamentAgainAndKeepsOneSetOfContainers()
    {
        Play.New("寿司摆盘", "蒸饺", "wait 0.5\ndown 装饰\nmove 装饰位\nup\nwait 1\npress 暂停\npress 重玩\nwait 1");
        // After 重玩, the plate shows the sprite of plateType[1] for 蒸饺.
        Assert.Equal(Play.Get<Plating_Dish>("盘子").plateType[1].plate, Play.Get<SpriteRenderer>("盘子").sprite);
        Play.Do("down 装饰\nmove 装饰位\nup\nwait 1\ndown 装饰 (1)\nmove 装饰 (1)位\nup\nwait 3");
        // Both ornaments are placed again but 菜品 is not, so no 当前菜式 is logged and only one
        // SushiContainers exists.
        Play.NotSaw("当前菜式");
        Assert.Single(Engine.Objects(), o => o.GetComponent<SushiContainers>() != null);
        Play.Do("down 菜品\nmove 菜品位\nup\nwait 3");
        Play.Saw("摆好菜品", "当前菜式蒸饺");
    }
}
