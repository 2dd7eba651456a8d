// 空中切菜: vegetables fly up from either side; two taps cut one and save it as a sky food, and
// one that falls to the floor is lost.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class SkyCut
    {
        public static void Register() => CookingScene("空中切菜", () =>
        {
            Obj("消除墙", 0, -6).Tagged("Wall").Box(60, 1, true);
            Obj("食物生成器").Add<SkyFood_FoodSpawner>(s => s.prefFood = new[] { Veg("茄子"), Veg("南瓜") });
            Obj("图标").Add<CutFood_CutProgress>(p =>
            {
                p.postNotifyEventType = "GAME_FINISHED";
                p.sr = new[] { Obj("图标1", -1, 4).Look(), Obj("图标2", 1, 4).Look() };
            });
        });

        static GameObject Veg(string name)
        {
            GameObject go = Obj(name);
            go.Box(1.5f, 1.5f, true);
            go.Add<Rigidbody2D>(r => { r.mass = 20; r.gravityScale = 0.3f; });
            go.Add<Animation>();
            go.Add<SkyFood_FoodController>(f =>
            {
                f.objTouch = go;
                f.mask = 1;
                f.hitTag = "Wall";
                f.skyFoodName = name;
                f.bone = Obj("切", 0, 0, go).Bones();
                f.actNames = new[] { "切1", "切2" };
            });
            return Prefab(go);
        }
    }
}
