// 磨豆浆: blending the beans. Put the cover on the blender, then hold the blender: the charge
// bar (能量条) fills and the clip shakes harder, the progress grows while there is charge; released,
// the charge drains. A full progress finishes the scene.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Blend
    {
        public static void Register() => CookingScene("磨豆浆", () =>
        {
            GameObject blender = Obj("料理机", 0, -1).Tagged("料理机"), cover = Obj("盖子", 5, 2), bar = Obj("研磨进度", 0, 3.5f);
            blender.Box(3, 4, true);
            blender.Add<MakeBean_Blender>(b => { b.objTouch = blender; b.mask = 1; b.bone = blender.Bones(); b.maxCharge = 2; });
            cover.Box(2, 1);
            cover.Add<MakeBean_BlenderCover>(c => { c.objTouch = cover; c.mask = 1; c.hitTag = "料理机"; });
            bar.Add<MakeBean_Progress>(p => { p.sr = bar.Look(300, 20); p.maxTime = 4; });
        });
    }
}
