/*
 * Follows a guest through the street (寿司游戏入口), the restaurant (餐馆内部) and back. Served writes a
 * finished meal into DataManager and restarts into the restaurant, so a test begins at the eating
 * step with chosen times. Count counts how often a text occurs in the play log. The tests cover
 * passers-by, seating, the menu, a full noodle meal played through every scene, and the coin
 * counts earned for different cooking times.
 */
using System.Linq;
using System.Text.RegularExpressions;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MealTests
{
    // A guest back from the kitchen with dish, who took makeTime of allTime to cook it.
    static void Served(string dish, float makeTime, float allTime, int playTimes = 0)
    {
        Play.New("寿司迷宫");
        DataManager data = DataManager.Instance;
        data.SaveSelectRole("小狗");
        data.SaveSelectDish(dish);
        data.SaveRoleTransform(new Vector3(8, 0.28f, 0), new Vector3(-1, 1, 1), Quaternion.identity);
        data.SaveMakeTimeAndAllTime(makeTime, allTime);
        data.AddPlayTimes(playTimes);
        // This finished state is what the seating test does not save; with it, the restart goes
        // straight to eating and paying.
        data.SaveGameState(GameState.onGameFinished);
        Play.Restart("餐馆内部");
    }

    /// <summary>
    /// Regex.Escape keeps brackets in entries such as "[sound] 金币出现" literal.
    /// </summary>
    static int Count(string part) => Regex.Matches(Play.Log, Regex.Escape(part)).Count;

    [Fact]
    public void StreetResetsTheMealAndATappedPasserByWalksIn()
    {
        Play.New("寿司迷宫");
        DataManager.Instance.SaveGameState(GameState.onGame);
        DataManager.Instance.GetDishData("豆腐").curPhase = 2;
        DataManager.Instance.AddSkyFood("虾");
        // This is a 剩下的盘子 holder with no containers, and loading the street destroys it.
        GameObject left = new GameObject("剩下的盘子");
        left.AddComponent<SushiContainers>().objContainers = new Container[0];
        // Loading the street sets onTitle, clears the dish phase and the sky food, and hides 遮罩.
        Play.Do("wait 0.1\nload 寿司游戏入口\nwait 0.1");
        Assert.Equal(GameState.onTitle, Play.Data.gameState);
        Assert.Equal(0, DataManager.Instance.GetDishData("豆腐").curPhase);
        Assert.Empty(Play.Data.listSkyFood);
        Assert.True(left == null);
        Assert.False(Play.Find("遮罩").activeSelf);

        Play.Do("wait 8.1");
        // Each passer-by's walk is logged under 出生点, and the capture takes its role name. Three
        // walks come within 8.1 seconds, and no two in a row share a role.
        string[] walkers = Regex.Matches(Play.Log, @"出生点/(\S+)\(Clone\)/行走").Select(m => m.Groups[1].Value).ToArray();
        Assert.Equal(3, walkers.Length);
        Assert.NotEqual(walkers[0], walkers[1]);
        Assert.NotEqual(walkers[1], walkers[2]);
        Play.Do("wait 1");
        // One second later, the first walker has left the scene.
        Assert.Null(GameObject.Find(walkers[0] + "(Clone)"));

        string role = walkers[2];
        Play.Do("click " + role + "(Clone)");
        // Once one passer-by is tapped, the 点击区 collider of another is disabled.
        Assert.False(Play.Get<PolygonCollider2D>(walkers[1] + "(Clone)/点击区").enabled);
        Play.Do("wait 4");
        Play.Saw("点中" + role, "播放进入动画", role + "(Clone)/进店: Walk", "[scene] 餐馆内部", role + "(Clone)/走: Saliva");
        Assert.Equal(role, Play.Data.roleName);
        // Across the street and the restaurant, the BGM line appears exactly once, as a loop.
        Assert.Equal("[sound] BGM (loop)", Play.Log.Split('\n').Single(l => l.Contains("BGM")));
    }

    [Fact]
    public void GuestSitsDownAndOpensTheMenu()
    {
        Play.New("寿司迷宫");
        DataManager.Instance.SaveSelectRole("浣熊");
        // With a role saved but no finished state, the guest waits with 坐下提示 and the camera stays
        // at x 0.
        Play.Restart("餐馆内部", null, "wait 0.5");
        Assert.True(Play.Find("浣熊(Clone)/坐下提示").activeSelf);
        Assert.Equal(0, Camera.main.transform.position.x);
        Play.Do("click 浣熊(Clone)\nwait 6");
        Play.Saw("猫服务员: Welcome", "点中浣熊(Clone)", "[sound] Level2Button", "浣熊(Clone)/走: Walk", "浣熊(Clone)/吃: Idle");
        Assert.True(Play.Find("浣熊(Clone)/点菜提示").activeSelf);
        Vector3 seat = Play.Find("浣熊(Clone)").transform.position;
        // After seating, listSeats holds two entries and the camera has moved right.
        Assert.Equal(2, ResturantManager.Instance.listSeats.Count);
        Assert.InRange(Camera.main.transform.position.x, 0.5f, 20);
        Play.Do("click 浣熊(Clone)\nwait 0.1");
        Assert.True(Play.Find("菜单").activeSelf);
        Assert.False(Play.Find("浣熊(Clone)/点菜提示").activeSelf);
        Play.Do("press 关闭菜单");
        Assert.False(Play.Find("菜单").activeSelf);
        // Closing the menu leaves the guest on its seat.
        Assert.Equal(seat, Play.Find("浣熊(Clone)").transform.position);
    }

    [Fact]
    public void MenuTurnsWithinItsPagesAndAnOrderCanBeCancelled()
    {
        Play.New("寿司迷宫");
        DataManager.Instance.SaveSelectRole("小兔");
        Play.Restart("餐馆内部");
        // The menu is activated directly without the guest, and its page-turn animation finishes
        // within 2.1 seconds.
        Play.Find("菜单").SetActive(true);
        Play.Do("wait 2.1");
        Play.Saw("菜谱: 翻页1", "菜谱: 翻页1_Finish");
        Assert.True(Play.Find("菜品页1").activeSelf);
        // Turning past the last or the first page logs a message instead of turning, and the
        // category arrows behave the same.
        Play.Do("press 下一页\nwait 2.1\npress 下一页\npress 上一页\nwait 2.1\npress 上一页");
        Play.Saw("菜谱: 翻页2_Finish", "已经是最后一页了", "菜谱: 回页1_Finish", "已经是第一页了");
        Assert.True(Play.Find("菜品页1").activeSelf);
        Play.Do("press 向左\npress 向左\npress 向右\npress 向右");
        Play.Saw("已经是第一页", "已经是最后一页");
        Assert.True(Play.Find("分类2").activeSelf);

        Play.Do("press 炸虾\nwait 0.1");
        // Choosing 炸虾 saves it as the selected dish and sets rolePos.x to -8.
        Assert.Equal(("炸虾", -8f), (Play.Data.selectDishName, Play.Data.rolePos.x));
        Assert.True(Play.Find("关闭").activeSelf);
        // 关闭 cancels the order, so the phase stays 0 and 剥虾 is not loaded. 开始 on a second choice
        // starts phase 1.
        Play.Do("press 关闭\nwait 4");
        Assert.False(Play.Find("卷轴面板").activeSelf);
        Assert.Equal(0, DataManager.Instance.GetDishData("炸虾").curPhase);
        Play.NotSaw("[scene] 剥虾");
        Play.Do("press 炸虾\nwait 0.1\npress 开始\nwait 1.1");
        Play.Saw("卷轴: 阶段1", "开始加载下一个场景", "剥虾");
    }

    [Fact]
    public void AWholeNoodleMealFromTheStreetIsEatenAndPaidInCoins()
    {
        // The script taps 小猴 in, seats it, and orders 炒面. It then plays 拉面, 切菜 and 炒面 with the
        // same inputs their own tests use, and after the meal clicks three points to collect the
        // coins.
        Play.New("寿司游戏入口", null, @"wait 1
click 小猴(Clone)
wait 4
click 小猴(Clone)
wait 6
click 小猴(Clone)
wait 2.1
press 炒面
wait 6.4
click 切口
wait 3
click 切口
wait 8.5
down 刀
move -1 -1.5
up
wait 1.2
down 刀
move -1.5 0 0.5
up
wait 2
down 刀
move 0 0.2
move 0 1.8
move 0 0.5
up
wait 1.2
down 刀
move 0 1
move 0 -1
move 0 1
up
wait 7.5
press 开关
wait 1.2
press 加火
down 面条(Clone)
move 炒锅
up
wait 4
press 加火
down 青菜(Clone)
move 炒锅
up
wait 2
press 减火
down 0 -2
move 0 0.5 0.5
up
wait 1.2
down 0 0.4
move 0 -2 0.5
up
wait 15
click 7 0
wait 1.2
click 8 0
wait 1.2
click 9 0
wait 1.2");
        Assert.Equal("3", Play.Get<Text>("金币数").text);
        Play.Do("wait 4");
        Play.Saw("[scene] 餐馆内部", "卷轴: 阶段1", "[scene] 拉面", "卷轴: 阶段2", "[scene] 切菜", "卷轴: 阶段3", "[scene] 炒面",
            "全部阶段完成", "[scene] 餐馆内部", "小猴(Clone)/吃: EatNoodle", "吃完,开始评价", "吃: Delicious",
            "[sound] 金币出现", "[sound] 金币收到工具栏", "保存游玩次数", "[scene] 寿司迷宫");
        Assert.Equal(3, Count("[sound] 金币收到工具栏"));
        // The gold and one counted play are kept. makeTime and the dish phase are back to 0 after
        // the return to 寿司迷宫.
        Assert.Equal((3, 1), (Play.Data.gold, Play.Data.playGameTimes));
        Assert.Equal(0, Play.Data.makeTime);
        Assert.Equal(0, DataManager.Instance.GetDishData("炒面").curPhase);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void ScoreBandsGiveThreeTwoOrOneCoinsAndLaterMealsGoBackToTheStreet()
    {
        // A time of 48 out of 60 earns 3 coins. Exactly 60 earns 2 with Delicious, and 61 earns 1
        // with Terrible.
        Served("炒面", 48, 60);
        Play.Do("wait 5");
        Assert.Equal(3, Count("[sound] 金币出现"));
        Served("炒面", 60, 60);
        Play.Do("wait 5");
        Assert.Equal(2, Count("[sound] 金币出现"));
        Play.Saw("吃: Delicious");
        // With one earlier play saved, clicking the coin at (7,-0.28) leads to 寿司游戏入口 instead of
        // 寿司迷宫, and playGameTimes becomes 2.
        Served("炒面", 61, 60, 1);
        Play.Do("wait 5\nclick 7 -0.28\nwait 4");
        Assert.Equal(1, Count("[sound] 金币出现"));
        Play.Saw("吃: Terrible", "[scene] 寿司游戏入口");
        Assert.Equal(2, Play.Data.playGameTimes);
    }
}
