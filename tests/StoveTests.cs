/*
 * Plays the three stove scenes through drags, presses and swipes, then checks that the log came
 * out in order, where dropped objects go back to, and that makeTime was recorded. FireOn switches
 * the stove on, waits 1.2 s to reach the first mark and raises the fire once.
 */
using UnityEngine;
using Xunit;

// 煮豆浆, 炒面 and 炒菠萝饭: the stove's timeline waits at each mark for the fire and the step object.
public class StoveTests
{
    const string FireOn = "wait 0.5\npress 开关\nwait 1.2\npress 加火\n";

    [Fact]
    public void SoyMilkIsCooledSkimmedAndSweetened()
    {
        // The fan is dragged to -4 2.5 over 2.5 s, each of the three bubbles is scooped by holding
        // over it for 1.2 s, and the glucose is dropped at 0 3, away from the pot.
        Play.New("煮豆浆", "豆腐", FireOn + @"down 扇柄
move -4 2.5 2.5
up
wait 1.5
press 减火
down 勺柄
move 泡泡3
wait 1.2
up
down 勺柄
move 泡泡2
wait 1.2
up
down 勺柄
move 泡泡1
wait 1.2
up
wait 2
press 加火
press 加火
down 葡萄糖(Clone)
move 0 3
up
wait 0.5");
        // Because it was dropped off the pot, the glucose goes back to 5 0 0; dropping it over 锅
        // then completes the dish.
        Assert.Equal(new Vector3(5, 0, 0), Play.Find("葡萄糖(Clone)").transform.position);
        Play.Do("down 葡萄糖(Clone)\nmove 锅\nup\nwait 2.5");
        Play.Saw("[armature] 锅: Cook (loop)", "等待调节火2", "[sound] 风扇 (loop)", "[sound stop] 风扇", "等待调节火1",
            "泡泡3: Scoop", "泡泡2: Scoop", "泡泡1: Scoop", "等待调节火3", "[sound] 加粉末", "完成煎饺子", "[sound] 完成");
        Assert.Equal(1, Play.Get<CookSoyBean_Pan>("锅").mat.color.a);
        Assert.False(Play.Get<DragonBones.UnityArmatureComponent>("锅").animation.isPlaying);
        Assert.True(Play.Data.makeTime > 0);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void NoodlesGoInAndTheStirRollsThePan()
    {
        // Dropped at 4 4, away from the wok, the noodles go back to 5 1 0.
        Play.New("炒面", "炒面", FireOn + @"down 面条(Clone)
move 4 4
up
wait 0.5");
        Assert.Equal(new Vector3(5, 1, 0), Play.Find("面条(Clone)").transform.position);
        // An upward swipe from 0 -2 followed by a downward one from 0 0.4 each tosses the wok once
        // (Turn and 翻锅), after which the gesture completes.
        Play.Do(@"down 面条(Clone)
move 炒锅
up
wait 2.5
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
wait 2");
        Play.Saw("[sound] 煎 (loop)", "炒锅: Cook_Noodle", "[sound] 加粉末", "[sound] 闪亮1", "[sound] 加粉末", "炒锅: Turn", "[sound] 翻锅",
            "炒锅: Turn", "[sound] 翻锅", "完成手势操作", "完成煎饺子", "炒锅: Idle_Noodle", "[sound stop] 煎");
        Assert.NotNull(Play.Find("面条段(Clone)"));
        Assert.NotNull(Play.Find("青菜段(Clone)"));
        Assert.Equal(1, Play.Get<MeshRenderer>("面").material.color.a);
        Assert.True(Play.Data.makeTime > 0);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void PineappleRiceIsScoopedInAndStirred()
    {
        Play.New("炒菠萝饭", "菠萝饭", FireOn + @"down 菠萝勺(Clone)
move 炒锅
up
wait 2
press 加火
down 0 0.4
move 0 -2 0.5
up");
        // A single downward swipe leaves the stir progress at 0.
        Assert.Equal(0, Play.Get<FryNoodle_Touch>("搅拌(Clone)").GetProgress());
        Play.Do(@"down 0 -2
move 0 0.5 0.5
up
wait 1.2
down 0 0.4
move 0 -2 0.5
up
wait 2");
        Play.Saw("炒锅: 炒饭 (loop)", "菠萝勺(Clone): Drop", "等待调节火3", "搅拌1\n搅拌完毕", "炒锅: 炒饭1 (loop)", "搅拌2\n搅拌完毕",
            "炒锅: 炒饭2 (loop)", "完成手势操作", "完成煎饺子");
        Assert.True(Play.Data.makeTime > 0);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void AMarkWaitsForBothTheFireAndItsStepAndTheFireOnlyMovesThere()
    {
        // A raise before the switch leaves the fire at 1 with its hint shown.
        Play.New("煮豆浆", "豆腐", "wait 0.5\npress 加火\npress 开关\nwait 1.2");
        Assert.Equal(1, Play.Get<CookDumpling_FireProgress>("火力表").GetFireSize());
        Assert.True(Play.Find("火力提示").activeSelf);
        // Dragging the fan toward y 9 stops it at y 3.
        Play.Do("down 扇柄\nmove -4 9 1");
        Assert.Equal(3, Play.Find("风扇").transform.position.y);
        Play.Do("wait 1.5\nup\nwait 1");
        Assert.True(Play.Get<CookDumpling_WorkProgress>("灶台").IsWait());
        // Once the mark's size 2 is met, the second raise 0.1 s later does not move the fire; at
        // size 2 the flame radius is 1.5, the fan is removed and the hint is hidden.
        Play.Do("press 加火\nwait 0.1\npress 加火");
        Assert.Equal(2, Play.Get<CookDumpling_FireProgress>("火力表").GetFireSize());
        Assert.Equal(1.5f, Play.Get<ParticleSystem>("火").shape.radius, 3);
        Play.Saw("[sound] 风扇 (loop)", "[sound stop] 风扇", "[sound] 闪亮1");
        Assert.Null(Play.Find("风扇"));
        Assert.False(Play.Find("火力提示").activeSelf);
    }
}
