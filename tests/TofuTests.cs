/*
 * Grinds soy milk by holding the blender and presses tofu with weights dropped on their slots.
 * Charge and Progress read the pixel widths of the charge bar and grind bar sprites, and the
 * asserts compare those widths.
 */
using UnityEngine;
using Xunit;

// 磨豆浆 and 压豆腐: blending the beans by holding, pressing the tofu with weights.
public class TofuTests
{
    static float Charge => Play.Get<UI_Charge>("能量条").sr.sprite.rect.width;
    static float Progress => Play.Get<SpriteRenderer>("研磨进度").sprite.rect.width;

    [Fact]
    public void BeansAreBlendedByHoldingTheBlender()
    {
        // The lid is dragged onto the blender, and holding it for 1 s fills the charge to a width
        // of 100; 0.5 s after letting go it is down to 1.
        Play.New("磨豆浆", "豆腐", "wait 0.5\ndown 盖子\nmove 料理机\nup\ndown 料理机\nwait 1");
        Assert.Equal(100, Charge, 0);
        Play.Do("up\nwait 0.5");
        Assert.Equal(1, Charge);
        // Holding for 4.5 s more finishes the grinding and removes the lid.
        Play.Do("down 料理机\nwait 4.5\nup\nwait 0.5");
        Play.Saw("[sound] 摆1", "料理机: Shake1", "料理机: Shake2", "料理机: Idle1", "料理机: Shake1", "料理机: Shake2", "料理机: Shake3",
            "完成", "[sound] 闪亮1", "当前菜式豆腐");
        Assert.Null(Play.Find("盖子"));
        Assert.False(Play.Get<DragonBones.UnityArmatureComponent>("料理机").animation.isPlaying);
        Assert.True(Play.Data.makeTime > 0);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void TheBlenderRestsWithoutChargeAndAnExplosionTakesTwoSecondsBack()
    {
        Play.New("磨豆浆", "豆腐", "wait 1");
        // With no hold and no charge, the blender never starts Shake1.
        Play.NotSaw("Shake1");
        Play.Do("down 料理机\nwait 2\nup\nwait 1");
        float before = Progress;
        Play.Do("send 研磨进度 Explode\nwait 1.5");
        // An explosion takes back 300 × 2 / 4 = 150 of width, which is two seconds' worth if the
        // 300-wide bar fills in 4 s.
        Assert.Equal(before - 300 * 2 / 4, Progress, 1);
    }

    [Fact]
    public void TofuIsPressedByTheWeightsOnTheirSlots()
    {
        // Holding 砝码1 over the wrong slot plays 压1 and shows 砝码位1 as the place it belongs.
        Play.New("压豆腐", "豆腐", "wait 0.5\ndown 砝码1\nmove 砝码位2");
        Assert.Equal("压1", Play.Get<Animation>("豆腐盒").playing);
        Assert.True(Play.Get<SpriteRenderer>("砝码位1").enabled);
        // Let go off its slot, the weight goes back to 5 2 0 and the slot mark hides.
        Play.Do("up\nwait 0.5");
        Assert.False(Play.Get<SpriteRenderer>("砝码位1").enabled);
        Assert.Equal(new Vector3(5, 2, 0), Play.Find("砝码1").transform.position);
        Play.Do("down 砝码1\nmove 砝码位1\nup\nwait 1");
        Assert.Equal("压2", Play.Get<Animation>("豆腐盒").playing);
        Assert.True(Play.Get<ParticleSystem>("水").isPlaying);
        // 砝码2 on its slot ends the pressing, and the weight is made a child of that slot.
        Play.Do("down 砝码2\nmove 砝码位2\nup\nwait 1");
        Play.Saw("[sound] 摆1", "压浆完毕", "当前菜式豆腐", "[sound] 摆1");
        Assert.Equal(Play.Find("砝码位2").transform, Play.Find("砝码2").transform.parent);
        Assert.True(Play.Data.makeTime > 0);
        Assert.Equal(0, Engine.Exceptions);
    }
}
