// 压豆腐: pressing the tofu. Drag each weight onto its slot (the slots show while one is held):
// it glides in (ADD_WEIGHTS) and the cover plays its next clip with water; after the last clip the
// scene is finished. Mudjack_Cover starts the timer and shows the scene.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Tofu
    {
        public static void Register() => CookingScene("压豆腐", () =>
        {
            GameObject cover = Obj("豆腐盒", 0, -1);
            var slots = new SpriteRenderer[2];
            for (int i = 0; i < 2; i++)
            {
                GameObject slot = Obj("砝码位" + (i + 1), -1 + 2 * i, 0).Tagged("砝码位"), weight = Obj("砝码" + (i + 1), 5, 2 - 2 * i);
                slot.Box(1, 1, true);
                slots[i] = slot.Look();
                slots[i].enabled = false;
                weight.Box(1, 1);
                weight.Look();
                weight.Add<Mudjack_Weights>(w => { w.objTouch = weight; w.mask = 1; w.hitTag = "砝码位"; w.objDest = slot; });
            }
            cover.Add<Mudjack_Cover>(c =>
            {
                c.animationCover = cover.Add<Animation>();
                c.animationNames = new[] { "压1", "压2", "压3" };
                c.psWater = new[] { Obj("水", 0, -2, cover).Add<ParticleSystem>() };
                c.spriteRenderers = slots;
            });
        });
    }
}
