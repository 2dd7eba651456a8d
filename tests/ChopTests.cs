/*
 * Drives the 剁菜 scene for 煎饺 with scripted taps on 砧板 and checks the 刀 angle, the logged
 * animations and scene change, and the message logged once the phase array is empty.
 */
using UnityEngine;
using Xunit;

public class ChopTests
{
    const string Tap = "click 砧板\n";

    [Fact]
    public void EachTapChopsAndTheLastPhaseFinishes()
    {
        // A one-second wait, then six taps, after which 6 more seconds bring phase 2 and the 包饺子
        // scene.
        Play.New("剁菜", "煎饺", "wait 1\n" + string.Concat(System.Linq.Enumerable.Repeat(Tap, 6)));
        Assert.Equal(30, Play.Get<Transform>("刀").eulerAngles.z, 2);
        Play.Do("wait 6");
        Play.Saw("创建预制体肉馅(Clone)", "[sound] 切", "肉: 剁1", "刀: 刀1", "肉: 剁2", "刀: 刀2", "完成肉馅(Clone)", "卷轴: 阶段2", "[scene] 包饺子");
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void TheKnifeRocksBetween0And40AndNoPhasesIsAnError()
    {
        Play.New("剁菜", "煎饺", "wait 1");
        var cut = Play.Get<FoodMake_CutFood>("肉馅(Clone)");
        // This is a single phase that needs 20 cuts and reuses the first phase's effect, so ten
        // taps stay inside it.
        cut.cutFoodPhases = new[] { new CutFoodPhase { foodAnimationName = "剁1", knifeAnimationName = "刀1", cutTimes = 20, effect = cut.cutFoodPhases[0].effect } };
        Play.Do(string.Concat(System.Linq.Enumerable.Repeat(Tap, 10)));
        Assert.Equal(30, Play.Get<Transform>("刀").eulerAngles.z, 2);
        // With an empty phase array, the next tap logs 切食物数据为空! instead of cutting.
        cut.cutFoodPhases = new CutFoodPhase[0];
        Play.Do(Tap);
        Play.Saw("切食物数据为空!");
    }
}
