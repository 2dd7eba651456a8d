// The stove that every CookDumpling_WorkProgress scene shares: the progress bar with its phase
// marks, the fire bar with its + and - buttons (at 5.1, ±2, where the work progress points its
// finger), the fire tip, the switch (开关), the flame and the smoke; and the foods tapped into it.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Example.Kit;

namespace Example
{
    public static class Stove
    {
        /// The stove with phases of (fire size, progress, step object or null); cooking lasts 10 s
        /// once count foods are in (none: at once).
        public static CookDumpling_WorkProgress Build(int count, params (int fire, float at, GameObject soy)[] phases)
        {
            GameObject ui = GameObject.Find("UI");
            Image bar = Picture("进度条", ui, 400, 20);
            GameObject tips = Ui("火候提示", ui).Off();
            CookDumpling_WorkProgress work = Obj("火候").Add<CookDumpling_WorkProgress>(w =>
            {
                w.dumplingCount = count;
                w.img = bar;
                w.maxProgress = 10;
                w.objTips = tips;
                w.textFireSize = Label("火候数", tips);
                w.imgTips = Picture("火候图", tips);
                w.IsPlayAudioEffect = true;
                w.phaseData = Array.ConvertAll(phases, p => new CookDumplingPhaseData { obj = Ui("时机" + p.at, bar.gameObject), fireSize = p.fire, progress = p.at, prefSoy = p.soy });
                w.tipsSprite = Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5 }, i => new FireTipsSprite { fireSize = i, sprite = Art() });
            });
            CookDumpling_FireProgress fire = Ui("火力").Add<CookDumpling_FireProgress>(f => f.img = Picture("火力条", ui, 20, 200));
            Btn("加火", ui, fire.AddFire).transform.position = new Vector3(5.1f, 2, 0);
            Btn("减火", ui, fire.ReduceFire).transform.position = new Vector3(5.1f, -2, 0);
            Btn("开关", ui, work.OpenFire).transform.position = new Vector3(5.1f, -4, 0);
            Obj("火", 0, -3).Add<ParticleSystem>().gameObject.Add<FryNoodle_OpenFire>();
            Obj("烟", 0, 1).Add<ParticleSystem>().gameObject.Add<Ef_Smoke>();
            return work;
        }

        /// Foods to tap (a Button each) that glide to their slots; each lays a colour that follows
        /// the progress.
        public static void Foods(string name, bool destroyOnDest, params Vector2[] slots)
        {
            GameObject plate = Obj(name + "盘", -7, 0);
            plate.Add<CookDumpling_Enter>();
            for (int i = 0; i < slots.Length; i++)
            {
                GameObject slot = Obj("位" + (i + 1), slots[i].x, slots[i].y);
                GameObject food = Ui(name + (i + 1), plate);
                food.transform.position = new Vector3(-7, 3 - 2 * i, 0);
                food.Add<Image>(m => m.sprite = Art());
                CookDumpling_Dumpling d = food.Add<CookDumpling_Dumpling>(f => { f.img = Picture("焦色", food); f.destroyOnDest = destroyOnDest; });
                food.Add<Button>().onClick.AddListener(() => d.MoveTo(slot));
            }
        }
    }

    public static class PanFry
    {
        public static void Register() => CookingScene("煎饺子", () =>
        {
            GameObject pan = Obj("煎锅", 0, 0).Tagged("锅");
            pan.Box(6, 4, true);
            Obj("锅色").Add<CookDumpling_Color>(c => { c.bone = pan.Bones(); c.mr = Obj("锅底", 0, 0, pan).Add<MeshRenderer>(); });
            Stove.Foods("饺子", false, new Vector2(-1.5f, 0.5f), new Vector2(1.5f, 0.5f), new Vector2(-1.5f, -1), new Vector2(1.5f, -1));
            Stove.Build(4, (3, 3, null), (2, 7, Batter.Bottle("油壶", "锅", new Vector2(1, 2.5f))));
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
                l.foodData = new[] { new AddFoodData { skyFoodName = "虾", prefObj = Shrimp() } };
                l.objPoses = new[] { Obj("位1", -1.5f, 0), Obj("位2", 1.5f, 0) };
                l.parent = Obj("食物").transform;
            });
            Stove.Build(2, (4, 3, null), (2, 7, null)).IsPlayAudioEffect = false;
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
            Stove.Build(3, (3, 5, null)).IsPlayAudioEffect = false;

            GameObject fog = Obj("雾").Off();
            for (int i = 0; i < 3; i++) Obj("污渍" + (i + 1), -2 + 2 * i, 1, fog).Tagged("Stain").Box(1, 1, true);
            Obj("蒸汽").Add<SteamDumpling_Camera>(c =>
            {
                c.objBanButton = Picture("禁止", GameObject.Find("UI")).gameObject.Off();
                c.objShader = fog;
                c.sr = c.gameObject.Look();
                c.sr.color = new Color(1, 1, 1, 0);
            });

            GameObject brush = Obj("刷子", -5, -3);
            brush.Box(1, 1, true);
            brush.Add<TakeFood_Food>(t => { t.objTouch = brush; t.mask = 1; });
            SpriteRenderer shine = Obj("擦亮", 0, 1).Look();
            shine.material.color = new Color(1, 1, 1, 0);
            brush.Add<HandlerCollider>(h => { h.stainCount = 3; h.sr = shine; });
        });
    }
}
