// 飞刀切菜: a pineapple flies in from the right and stops under the knife's line; dragging the knife
// down onto it there cuts it, meeting it in flight knocks it back.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class FlyingKnife
    {
        public static void Register() => CookingScene("飞刀切菜", () =>
        {
            GameObject knife = Obj("刀", 0, 2.5f).Tagged("刀具");
            knife.Box(0.6f, 1.5f);
            knife.Add<CutFood_KnifeController>(k => { k.objTouch = knife; k.mask = 1; k.minY = -3; k.maxY = 2.5f; k.bone = Obj("刀动画", 0, 2.5f, knife).Bones(); });

            GameObject food = Obj("菠萝", 8, -3);
            food.Box();
            food.Add<Rigidbody2D>(r => r.mass = 30);
            food.Add<CutFood_FoodController>(f =>
            {
                f.cutAnimationName = "切开";
                f.hitAnimationName = "撞到";
                f.bone = Obj("菠萝动画", 8, -3, food).Bones();
                f.boneFail = Obj("失败", 8, -2, food).Off().Bones();
            });

            Obj("图标").Add<CutFood_CutProgress>(p =>
            {
                p.postNotifyEventType = "GAME_FINISHED";
                p.sr = new[] { Obj("图标1", -1, 4).Look(), Obj("图标2", 1, 4).Look() };
            });
        });
    }
}
