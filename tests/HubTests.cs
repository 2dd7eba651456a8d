/*
 * Presses the buttons of 寿司游戏入口. 小游戏 toggles its list, 更多 slides 迷你游戏 and 好评 in and out, the about
 * and privacy buttons log a URL and show the terms, and each game button loads its scene. The
 * second test checks that the store buttons set Time.timeScale back to 1 and make two RateUs
 * calls.
 */
using UnityEngine;
using Xunit;

public class HubTests
{
    [Fact]
    public void TheStreetsMenusToggleSlideOpenTheStudioAndTheScrollAndLeadToTheMiniGames()
    {
        Play.New("寿司游戏入口", null, "wait 0.1\npress 小游戏");
        Assert.True(Play.Find("小游戏列表").activeSelf);
        // A second press of 小游戏 hides the list. After 0.6 seconds, 更多 has moved 迷你游戏 from -300 to
        // -460 and scaled 好评 to one, and another press reverses both.
        Play.Do("press 小游戏\npress 更多\nwait 0.6");
        Assert.False(Play.Find("小游戏列表").activeSelf);
        Assert.Equal(new Vector3(0, -240, 0), Play.Find("好评").transform.localPosition);
        Assert.Equal(Vector3.one, Play.Find("好评").transform.localScale);
        Assert.Equal(-460, ((RectTransform)Play.Find("迷你游戏").transform).anchoredPosition.x);
        Play.Do("press 更多\nwait 0.6");
        Assert.Equal(Vector3.zero, Play.Find("好评").transform.localScale);
        Assert.Equal(-300, ((RectTransform)Play.Find("迷你游戏").transform).anchoredPosition.x);
        Play.Do("press 关于我们\npress 隐私协议");
        Play.Saw("[url] http://studio.example/");
        Assert.True(Play.Find("隐私条款").activeSelf);
        Play.Do("press 关闭协议");
        Assert.False(Play.Find("隐私条款").activeSelf);
        Play.Do("press 药丸游戏\nwait 1.2");
        Play.Saw("[sound] Level2Button", "[scene] 收集药丸");

        // Each restart reloads the entry scene, so every game route starts from the menu.
        Play.Restart("寿司游戏入口", null, "wait 0.1\npress 迷宫游戏\nwait 1.2");
        Play.Saw("[sound] Level2Button", "[scene] 寿司迷宫");
        Play.Restart("寿司游戏入口", null, "wait 0.1\npress 小游戏\npress 寿司\nwait 1.2");
        Play.Saw("[scene] 寿司迷宫");
        Play.Restart("寿司游戏入口", null, "wait 0.1\npress 小游戏\npress 药丸\nwait 1.2");
        Play.Saw("[scene] 收集药丸");
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void StoreLinksAskTheActivityAndLetTimeRunAgain()
    {
        Play.New("寿司游戏入口", null, "wait 0.1\npress 更多\nwait 0.6");
        // timeScale is forced to 0 before each press, so the 1 read afterward comes from the
        // button.
        Time.timeScale = 0;
        Play.Do("press 推荐");
        Assert.Equal(1, Time.timeScale);
        Time.timeScale = 0;
        Play.Do("press 好评");
        Assert.Equal(1, Time.timeScale);
        Play.Saw("[android] RateUs(, com.example.sushi)", "[android] RateUs(, com.example.ChineseFoodMaker)");
    }
}
