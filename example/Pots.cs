// The pots on the stove: 煎饺子 (pan-fried dumplings), 煮虾 (boiled shrimp) and 蒸饺子
// (steamed dumplings).
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class PanFry
    {
        public static void Register() => CookingScene("煎饺子", () =>
        {
            // The pan carries the tag 锅, the same tag given to the oil bottle built below.
            GameObject pan = Obj("煎锅", 0, 0).Tagged("锅");
            pan.Box(6, 4, true);
            Obj("锅色").Add<CookDumpling_Color>(c => { c.bone = pan.Bones(); c.mr = Obj("锅底", 0, 0, pan).Add<MeshRenderer>(); });
            // Four food positions match the dumplingCount of 4 set on the work progress.
            Stove.Foods("饺子", false, new Vector2(-1.5f, 0.5f), new Vector2(1.5f, 0.5f), new Vector2(-1.5f, -1), new Vector2(1.5f, -1));
            CookDumpling_WorkProgress work = Stove.Build(10, Stove.Phase(3, 3, null), Stove.Phase(7, 2, Batter.Bottle("油壶", "锅", new Vector2(1, 2.5f))));
            work.dumplingCount = 4;
            work.IsPlayAudioEffect = true;
        });
    }

    public static class BoilShrimp
    {
        public static void Register() => CookingScene("煮虾", () =>
        {
            GameObject pan = Obj("汤锅", 0, 0);
            GameObject[] oil = { Obj("水面", 0, 0, pan), Obj("半熟", 0, 0, pan), Obj("全熟", 0, 0, pan) };
            pan.Add<CookShrimp_Pan>(p => { p.bone = pan.Bones(); p.objOil = oil; });
            Obj("装虾").Add<CookShrimp_LoadFood>(l =>
            {
                // The only food loaded is the saved sky food 虾, placed at the two positions below.
                l.foodData = new[] { new AddFoodData { skyFoodName = "虾", prefObj = Shrimp() } };
                l.objPoses = new[] { Obj("位1", -1.5f, 0), Obj("位2", 1.5f, 0) };
                l.parent = Obj("食物").transform;
            });
            // dumplingCount 2 matches the two positions given to the shrimp loader.
            Stove.Build(10, Stove.Phase(3, 4, null), Stove.Phase(7, 2, null)).dumplingCount = 2;
        });

        static GameObject Shrimp()
        {
            GameObject go = Obj("虾");
            go.Box(1.5f, 1.5f);
            go.Add<Animation>();
            go.Add<CookShrimp_FoodController>(f => { f.objTouch = go; f.mask = 1; f.bone = go.Bones(); f.actNames = new[] { "变红", "煮熟" }; });
            return Prefab(go);
        }
    }

    public static class Steam
    {
        public static void Register() => CookingScene("蒸饺子", () =>
        {
            Obj("盖子", 0, 1).Add<Animation>().gameObject.Add<SteamDumpling_Cover>();
            Stove.Foods("饺子", true, new Vector2(-1, 0), new Vector2(1, 0), new Vector2(0, 0));
            // Three food positions above match dumplingCount 3.
            Stove.Build(10, Stove.Phase(5, 3, null)).dumplingCount = 3;

            // The fog starts inactive. Its three Stain-tagged boxes are what the brush's
            // HandlerCollider, with stainCount 3, counts down.
            GameObject fog = Obj("雾").Off();
            for (int i = 0; i < 3; i++) Obj("污渍" + (i + 1), -2 + 2 * i, 1, fog).Tagged("Stain").Box(1, 1, true);
            Obj("蒸汽").Add<SteamDumpling_Camera>(c =>
            {
                // The ban picture is placed under the active object named UI, which the scene must
                // already hold, and starts hidden.
                c.objBanButton = Picture("禁止", GameObject.Find("UI")).gameObject.Off();
                c.objShader = fog;
                c.sr = c.gameObject.Look();
                c.sr.color = new Color(1, 1, 1, 0);
            });

            GameObject brush = Obj("刷子", -5, -3);
            brush.Box(1, 1, true);
            brush.Add<TakeFood_Food>(t => { t.objTouch = brush; t.mask = 1; });
            SpriteRenderer shine = Obj("擦亮", 0, 1).Look();
            // The shine starts fully transparent and is handed to the brush's HandlerCollider as
            // its sr.
            shine.material.color = new Color(1, 1, 1, 0);
            brush.Add<HandlerCollider>(h => { h.stainCount = 3; h.sr = shine; });
        });
    }
}
