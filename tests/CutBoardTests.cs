using UnityEngine;
using Xunit;

public class CutBoardTests
{
    [Fact]
    public void EachFoodIsCutAlongItsPhasesThenTheNextComes()
    {
        Play.New("切菜", "炒面", "wait 1\ndown 刀\nmove -1 -1.5\nup\nwait 1.2\ndown 刀\nmove -1.5 0 0.5\nup\nwait 2\n"
            + "down 刀\nmove 0 0.2\nmove 0 1.8\nmove 0 0.5\nup\nwait 1.2");
        Assert.Equal(new Vector3(0, -1, 0), Play.Find("Tips").transform.position);
        Animation tip = Tips_Touch.Instance.animationTip;
        Assert.Equal((45f, "提示来回拖动", 315f), (Tips_Touch.Instance.transform.eulerAngles.z, tip.playing, tip.transform.localEulerAngles.z));
        // The arc: off the knife to its right drops the grab, so the strokes after it do not cut.
        Play.Do("down 刀\nmove 3 0\nmove 0 1\nmove 0 -1\nmove 0 1\nup");
        Play.NotSaw("洋葱肉: 切2");
        Play.Do("down 刀\nmove 0 1\nmove 0 -1\nmove 0 1\nup\nwait 7");
        Play.Saw("青椒肉: 切1", "切完", "[sound] 切", "切1完", "完成", "青椒肉: 切2", "[sound] 切", "完成",
            "洋葱肉: 切1", "[sound] 切", "完成", "洋葱肉: 切2", "[sound] 切", "切2完", "完成", "卷轴: 阶段", "[scene] ", "炒面");
        Assert.Empty(Play.Data.listSkyFood);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void DraggingTheWrongWayOffTheKnifeDropsItAndSawingCountsOnlyNearTheMark()
    {
        Play.New("切菜", "炒面", "wait 1\ndown 刀\nmove -1 3\nmove -1 -1.5\nup");
        Assert.Equal(new Vector3(-1, 1, 0), Play.Find("刀").transform.position);
        Play.NotSaw("切完");
        Assert.True(Play.Find("提示").activeSelf);

        // Dragged off the knife while the cut plays out, then taken again: the cut stays done.
        Play.Do("down 刀\nmove -1 -1.5\nmove -1 3\nup\ndown 刀\nup\nwait 1.2\ndown 刀\nmove -1.5 0 0.5\nup\nwait 2\ndown 刀\nmove 0 -4\nmove 0 6\nmove 0 1.8\nup");
        Assert.Equal(2, Play.Log.Split("切完").Length - 1);
        Assert.Equal(2, Play.Log.Split("青椒肉: 切1\n").Length - 1);
    }
}
