/*
 * Plays the 诊所 scene with no dish. Pictures appear over time, and the 医院 button then becomes
 * active and leads into levelSickbed, where 小狗 walks and the door objects switch. The second test
 * checks the DragonBones UnityUGUIDisplay on 医生: where its mesh and texture come from, a sprite
 * pivot, and how culling changes the mesh given to the CanvasRenderer.
 */
using DragonBones;
using UnityEngine;
using Xunit;

public class ClinicTests
{
    [Fact]
    public void PicturesComeThenTheHospitalButtonLeadsInWhereTheDogWalksAndTheDoorCloses()
    {
        // At 2.1 seconds only 图1 has appeared, and 医院 stays inactive until the next 4 seconds
        // bring 图3.
        Play.New("诊所", null, "wait 2.1");
        Assert.NotNull(GameObject.Find("图1(Clone)"));
        Assert.False(Play.Find("医院").activeSelf);
        Play.Do("wait 4");
        Assert.NotNull(GameObject.Find("UI/图3(Clone)"));
        Assert.True(Play.Find("医院").activeSelf);
        Play.Do("press 医院\nwait 1.1");
        Play.Saw("[scene] levelSickbed", "[armature] 小狗: walkFront2");
        Assert.False(Play.Find("遮罩").activeInHierarchy);
        Assert.False(Play.Find("前门").activeSelf);
        Assert.False(Play.Find("关着的门").activeSelf);
        Play.Do("wait 2");
        Assert.True(Play.Find("关着的门").activeSelf);
        Assert.False(Play.Find("开着的门").activeSelf);
        Assert.False(Play.Get<UnityArmatureComponent>("小狗").animation.isPlaying);
        // 前门 only turns active once ShowFrontDoor is sent to 门.
        Play.Do("send 门 ShowFrontDoor");
        Assert.True(Play.Find("前门").activeSelf);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void TheDoctorTalksOnTheCanvasAndTheSignStandsOnItsFoot()
    {
        Play.New("诊所", null, "wait 0.1");
        Play.Saw("[armature] UI/医生: talk (loop)");
        Assert.Equal(new Vector2(0.5f, 0), Play.Get<SpriteRenderer>("招牌").sprite.pivot);
        var display = Play.Get<UnityUGUIDisplay>("医生");
        Assert.Same(display.sharedMesh, display.canvasRenderer.GetMesh());
        Assert.Same(display.material.mainTexture, display.mainTexture);
        var own = new Texture2D(4, 4);
        // Setting an own texture replaces the material's texture as mainTexture.
        display.texture = own;
        Assert.Same(own, display.mainTexture);

        // With the mesh cleared and cull set, a PreRender rebuild leaves the renderer empty.
        // Clearing cull and rebuilding again restores the shared mesh.
        display.canvasRenderer.SetMesh(null);
        display.canvasRenderer.cull = true;
        display.Rebuild(UnityEngine.UI.CanvasUpdate.PreRender);
        Assert.Null(display.canvasRenderer.GetMesh());
        display.canvasRenderer.cull = false;
        display.Rebuild(UnityEngine.UI.CanvasUpdate.PreRender);
        Assert.Same(display.sharedMesh, display.canvasRenderer.GetMesh());
    }
}
