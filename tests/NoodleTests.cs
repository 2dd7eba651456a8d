/*
 * Plays 拉面 for 炒面 by clicking 切口. A click once the noodle has grown cuts it, and two cuts finish
 * the phase and load 切菜.
 */
using UnityEngine;
using Xunit;

public class NoodleTests
{
    [Fact]
    public void LettingGoCutsEachLongNoodleIntoTheNextBowl()
    {
        Play.New("拉面", "炒面", "wait 2.2\nclick 切口\nwait 3\nclick 切口\nwait 7.5");
        Play.Saw("机器: makenoodle (loop)", "[sound] 通用动作2", "机器: cut", "机器: makenoodle (loop)", "机器: cut", "完成", "卷轴: 阶段2", "[scene] 切菜");
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void LettingGoTooSoonDoesNothingAndTheCutNoodleShrinksIntoTheBowl()
    {
        // A click at one second is too early: there is no 通用动作2 sound, and 手指 stays hidden until
        // 1.2 seconds later.
        Play.New("拉面", "炒面", "wait 1\nclick 切口");
        Play.NotSaw("通用动作2");
        Assert.False(Play.Find("手指").activeSelf);
        Play.Do("wait 1.2");
        Assert.True(Play.Find("手指").activeSelf);
        Assert.True(Play.Find("面条(Clone)").transform.localScale.x > 1.5f);
        Play.Do("click 切口\nwait 1");
        // One second after the cut, the piece sits at (-2,-3) scaled to 0.2, and the long 面条 is
        // gone.
        Transform cut = Play.Find("切面(Clone)").transform;
        Assert.Equal(new Vector3(-2, -3, 0), cut.position);
        Assert.Equal(0.2f, cut.localScale.x, 2);
        Assert.Null(Play.Find("面条(Clone)"));
    }
}
