/*
 * Plays 包饺子 with two scripted gestures. Fold is a swipe upward and then one downward on the dough.
 * Pinch is a hold on the left corner and then one on the right. Checks cover the logs, the icon
 * colors, the Tips transform and the saved phase. The third test samples the charge of
 * FoodMake_MakeDumpling, the camera zoom and the 能量条 width during a hold and after it.
 */
using UnityEngine;
using Xunit;

public class DumplingTests
{
    /// <summary>
    /// Fold is an upward swipe from below the middle, then a downward one, each over 0.4 seconds,
    /// with waits for the animations.
    /// </summary>
    const string Fold = "wait 0.5\ndown 0 -1\nmove 0 2.5 0.4\nup\nwait 1.2\ndown 0 1.5\nmove 0 -1.5 0.4\nup\nwait 1.2\n";
    /// <summary>
    /// Pinch is a 1.1-second hold at the left corner and then at the right, leaving 2.5 seconds for
    /// the next dumpling.
    /// </summary>
    const string Pinch = "down -1.5 -0.5\nwait 1.1\nup\nwait 1.2\ndown 1.5 -0.5\nwait 1.1\nup\nwait 2.5\n";

    [Fact]
    public void SwipesUpThenDownWrapTheDumpling()
    {
        Play.New("包饺子", "煎饺", "wait 0.5");
        Assert.True(Play.Find("饺子皮区").activeSelf);
        Assert.Equal(180, Play.Find("Tips").transform.eulerAngles.z, 1);
        // A downward swipe given first does not complete the fold, so the order has to be up, then
        // down.
        Play.Do("down 0 1.5\nmove 0 -1.5 0.4\nup\nwait 1.2");
        Play.NotSaw("对折完成");
        Play.Do(Fold);
        Play.Saw("点中", "饺子皮: 对折完成", "[sound] 刺", "点中", "饺子皮: 压边完成", "制作完毕");
        Assert.True(Play.Find("捏合点").activeSelf);
        Assert.False(Play.Find("饺子皮区").activeSelf);
        Assert.Equal(new Vector3(-0.5f, -1, 0), Play.Find("Tips").transform.position);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void PinchedDumplingsLightTheIconsAndTheLastEndsTheScene()
    {
        Play.New("包饺子", "煎饺", Fold + Pinch);
        Play.Saw("饺子皮: 捏左", "[sound] 摆1", "等待继续捏饺子", "饺子皮: 捏右", "饺子制作完毕", "饺子皮: Complete", "[sound] 闪亮1");
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("图标1").color);
        Assert.Equal(Color.gray, Play.Get<SpriteRenderer>("图标2").color);
        Assert.True(Play.Find("饺子皮区").activeSelf);
        Assert.Single(Engine.Objects(), o => o.name == "饺子(Clone)");
        // The second round lights 图标2 and logs 完成. After the wait, the dish is at phase 3.
        Play.Do(Fold + Pinch);
        Play.Saw("[sound] 闪亮1", "制作完毕", "饺子制作完毕", "[sound] 闪亮1", "完成", "[sound] 完成");
        Assert.Equal(Color.white, Play.Get<SpriteRenderer>("图标2").color);
        Assert.Equal(0, Engine.Exceptions);
        Play.Do("wait 6");
        Play.Saw("[android] ShowOppoAD", "卷轴: 阶段3", "煎饺子");
        Assert.Equal(3, DataManager.Instance.GetDishData("煎饺").curPhase);
    }

    [Fact]
    public void AHoldOnTheMarkedCornerChargesAndZoomsAndALetGoDrains()
    {
        Play.New("包饺子", "蒸饺", Fold + "down 1.5 -0.5\nwait 0.5\nup\ndown -1.5 -0.5\nwait 0.5");
        FoodMake_MakeDumpling pinch = Play.Get<FoodMake_MakeDumpling>("饺子(Clone)");
        // After half a second of holding the marked corner, the charge sits near 0.5 and the
        // orthographic size drops just below 5.
        Assert.InRange(pinch.curCharge, 0.45f, 0.55f);
        Assert.InRange(Camera.main.orthographicSize, 4.7f, 4.8f);
        Assert.InRange(Play.Get<SpriteRenderer>("能量条").sprite.rect.width, 90, 110);
        // Letting go drains the charge. 0.2 seconds later the camera is back at 5 and the charge
        // is near 0.3, and it reaches 0 within half a second more. No 摆1 sound plays.
        Play.Do("up\nwait 0.2");
        Assert.Equal(5, Camera.main.orthographicSize);
        Assert.InRange(pinch.curCharge, 0.25f, 0.35f);
        Play.Do("wait 0.5");
        Assert.Equal(0, pinch.curCharge);
        Play.NotSaw("摆1");
    }
}
