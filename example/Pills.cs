// 收集药丸, the pill game: hold the needle and let go, and the pill flies at the box that
// slid in; its 20 levels live in Resources as 收集药丸/关卡N. The floor (下墙) ends where the box's
// pit begins and the right wall (撞墙) stands behind the box, so a short hold drops the pill on the
// floor, a longer one lands it in the box; after a win the box slides away and the pill falls out
// below. A win's panel throws the fireworks (GameEndEffect, PsCol).
using System;
using UnityEngine;
using UnityEngine.UI;
using static Example.Kit;

namespace Example
{
    public static class Pills
    {
        public static void Register() => Scene("收集药丸", () =>
        {
            for (int n = 1; n <= 20; n++) Engine.RegisterResource("收集药丸/关卡" + n, Level(n));
            GameObject cam = Camera.main.gameObject;
            cam.Add<Animator>(a => a.AddClipEvent("move", true, 0.5f, "ReturnToDefault"));
            cam.Add<CameraShake>(c => c.colors = Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, i => new Color(i * 0.2f, 0.5f, 1, 1)));
            Obj("地面", -3.9f, -4).Tagged("下墙").Box(12.2f, 1);
            GameObject wall = Obj("右墙", 5.3f, 5).Tagged("撞墙");
            wall.Box(1, 30);
            GameObject needle = Obj("针筒", -7, -3);
            GameObject pill = Obj("药丸");
            pill.Box(0.4f, 0.4f);
            pill.Add<Rigidbody2D>();
            pill.Add<TrailRenderer>();
            pill.Add<Pill>();
            GameObject sign = Ui("力度");
            Label("数值", sign);

            GameObject ui = Ui("UI").Add<Canvas>().gameObject;
            Image bar = Picture("能量条", ui, 60, 473);
            bar.gameObject.Add<PowerSlider>();
            GameObject popup = Ui("重玩弹窗", ui);
            Game game = Obj("药丸游戏").Add<Game>(g =>
            {
                g.mask = 1;
                g.replayPopup = popup;
                g.pillPrefab = Prefab(pill);
                g.pillBornPos = Obj("出生点", -6.5f, -2.8f).transform;
                g.boxCollider2D = Obj("按压区", -7.6f, -3, needle).Box(1.2f, 1.2f, true);
                g.needleAnim = needle.Bones();
                g.starNumText = Label("星星数", ui);
                g.nowLevelText = Label("关卡", ui);
                g.chanceText = Label("机会", ui);
                g.rightWall = wall;
                g.camera = cam;
                g.effect1 = Effect("入框");
                g.effect2 = Effect("火花");
                Set(g, "_parent", bar.transform);
                Set(g, "_goSign", Prefab(sign));
                Set(g, "_container", Ui("力度栏", ui).transform);
            });
            Btn("确定", popup, game.CloseRelpayPopup);
            Btn("重来", ui, () => popup.SetActive(true));

            GameObject main = Ui("弹窗", ui).Off();
            ui.Add<UI_SmallGame>(s =>
            {
                s.objMain = main;
                s.objPauseUI = Ui("暂停面板", main).Off();
                s.objPauseButton = Btn("暂停", ui, s.OnClickPause).gameObject;
                Btn("继续", s.objPauseUI, s.OnClickPause);
                Btn("退出", s.objPauseUI, () => s.Return("寿司游戏入口"));
                s.objFailUI = Panel("失败面板", main, s);
                s.objSuccessUI = Panel("成功面板", main, s);
                s.text_level = Label("当前关卡", s.objSuccessUI);
                s.text_life = Label("剩余机会", s.objSuccessUI);
                s.text_gold = Label("获得星星", s.objSuccessUI);
                Fireworks(s.objSuccessUI);
            });
        });

        static GameObject Effect(string name)
        {
            GameObject go = Obj(name);
            go.Bones();
            go.Add<DestoryItself>();
            return Prefab(go);
        }

        static GameObject Panel(string name, GameObject main, UI_SmallGame s)
        {
            GameObject p = Ui(name, main).Off();
            Btn("返回", p, () => s.Return("寿司游戏入口")).gameObject.Add<Animator>(a => a.enabled = false);
            Btn("再玩", p, s.Replay);
            return p;
        }

        /// A level: the box (小框, its floor 底 tagged 小框) in the pit, a star on the way, and what
        /// Destination and Pill look up in it. It slides in from x = 14.
        static GameObject Level(int n)
        {
            GameObject lv = Obj("关卡" + n);
            lv.Add<Destination>();
            GameObject box = Obj("小框", n == 3 ? -0.5f : 3.5f, -4.5f, lv);
            Obj("底", box.transform.position.x, -4.5f, box).Tagged("小框").Box(n == 3 ? 10.6f : 2.6f, 1);
            if (n == 13 || n == 20) box.Add<Animator>();
            if (n == 15) Obj("小框 (1)", -2, 2, lv).Add<Animator>();
            if (n == 17) Obj("砖", 2.45f, -3.75f, lv).Add<Rigidbody2D>().gameObject.Box(0.5f, 0.5f);
            Obj("星星", -2, 2.2f, lv).Tagged("星星").Box(0.6f, 0.6f, true);
            string parts = n switch { 2 or 14 or 15 or 16 or 18 => "障碍,障碍 (1)", 6 or 7 => "障碍", 8 or 9 or 10 => "阻挡,阻挡 (1)", _ => "" };
            float x = -1;
            foreach (string part in parts.Split(',', StringSplitOptions.RemoveEmptyEntries))
                Obj(part, x += 1.5f, 4.5f, lv).Tagged("障碍").Add<Animator>().gameObject.Box();
            lv.transform.position = new Vector3(14, 0, 0);
            return Prefab(lv);
        }

        /// Six launch points and the spark they throw, which swaps its particles in the PsCol band.
        static void Fireworks(GameObject panel)
        {
            GameObject spark = Obj("礼花");
            spark.Box(0.2f, 0.2f, true);
            spark.Add<Rigidbody2D>(r => { r.mass = 100; r.gravityScale = 0; });
            spark.Add<DestoryItself>();
            Set(spark.Add<PsCol>(), "_psArr", new[] { Obj("拖尾", 0, 0, spark).Add<ParticleSystem>(), Obj("绽放", 0, 0, spark).Add<ParticleSystem>() });
            Obj("礼花带", 0, 2, panel).Tagged("PsCol").Box(20, 1, true);
            Transform[] points = new Transform[6];
            for (int i = 0; i < 6; i++) points[i] = Obj("发射点" + (i + 1), i * 1.6f - 4, 0, panel).transform;
            GameObject fire = Obj("烟花", 0, 0, panel);
            Set(fire.Add<GameEndEffect>(), "_prePsArr", new[] { Prefab(spark) });
            Set(fire.GetComponent<GameEndEffect>(), "_points", points);
        }
    }
}
