// 寿司摆盘: plating, the last phase of every dish but 炒面. The plate takes the dish's sprite;
// Plating_LoadData loads the dish's containers (SushiContainers, kept into 餐馆内部 where the guest
// eats from them): three containers holding the dish's food, or, for the shrimp dishes, filled by
// Plating_LoadSkyFood with the saved sky foods (two for 白灼虾, whose two shrimps fill them). Drag
// each ornament onto its spot (its guide line shows while held); the first set up lights the gray
// icon (TakeFood_DestFoodIcon), and the dish's count of ornaments set up finishes the scene.
using System;
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Plating
    {
        static readonly string[][] Served = Array.FindAll(Dishes, d => d[^1] == "寿司摆盘");

        public static void Register() => CookingScene("寿司摆盘", () =>
        {
            GameObject plate = Obj("盘子", 1, -0.5f);
            plate.Add<Plating_Dish>(p => { p.sr = plate.Look(400, 300); p.plateType = Array.ConvertAll(Served, d => new PlateTpye { dishName = d[0], plate = Art(400, 300) }); });
            Obj("装载").Add<Plating_LoadData>(l => l.platingData = Array.ConvertAll(Served, d => new PlatingDishData { dishName = d[0], prefObj = Containers(d[0]) }));
            Obj("摆盘").Add<Plating_Manager>(m => m.platingData = Array.ConvertAll(Served, d => new PlatingCountData { dishName = d[0], count = 3 }));
            GameObject icon = Obj("菜品图标", 1, 4);
            icon.Look();
            icon.Add<TakeFood_DestFoodIcon>(i => i.notifyType = "SETUP_ORNAMENT");
            Ornament("装饰", 1, 5, 3, 0, 0);
            Ornament("装饰 (1)", 2, 5, 1, 2, 0);
            Ornament("菜品", 3, 5, -1, 1, -1);
        });

        /// An ornament, its spot (tagged for it alone) and its guide line, shown while it is held.
        static void Ornament(string name, int n, float x, float y, float toX, float toY)
        {
            GameObject spot = Obj(name + "位", toX, toY).Tagged("摆放点" + n), line = Obj(name + "引导线", (x + toX) / 2, (y + toY) / 2), go = Obj(name, x, y);
            spot.Box(0.8f, 0.8f, true);
            spot.Look();
            line.Look();
            line.Add<Plating_Line>(l => { l.showEventType = "SHOW_LINE" + n; l.closeEventType = "CLOSE_LINE" + n; });
            go.Box(1, 1);
            go.Add<Plating_Ornament>(o =>
            {
                o.objTouch = go;
                o.mask = 1;
                o.hitTag = spot.tag;
                o.touchDownEventType = "SHOW_LINE" + n;
                o.touchUpEventType = "CLOSE_LINE" + n;
                o.setupEventType = "SETUP_ORNAMENT";
                o.sr = go.Look();
                o.animationSetup = go.Add<Animation>();
                o.spOrnaments = new[] { Art(), Art(), Art() };
            });
        }

        /// The dish's containers down the left side; each SushiToEat's Animator calls EatOver 0.3 s
        /// after its eat flag is set, as the Eat clip's event would.
        static GameObject Containers(string dish)
        {
            bool sky = dish == "炸虾" || dish == "白灼虾";
            int n = dish == "白灼虾" ? 2 : 3;
            GameObject go = Obj("餐盒");
            var boxes = new Container[n];
            var foods = new GameObject[n];
            for (int i = 0; i < n; i++)
            {
                GameObject box = Obj("容器" + (i + 1), -6, 3.5f - 2.3f * i, go), food = foods[i] = Obj("食物", -6, 3.5f - 2.3f * i, box);
                Animator animator = food.Add<Animator>();
                animator.AddClipEvent("eat", true, 0.3f, "EatOver");
                boxes[i] = box.Add<Container>(c => c.sushiToEat = food.Add<SushiToEat>(s => s.animator = animator));
                if (!sky) Obj(dish, -6, 3.5f - 2.3f * i, food).Look();
            }
            go.Add<SushiContainers>(s => s.objContainers = boxes);
            if (sky) go.Add<Plating_LoadSkyFood>(l => { l.objContainers = foods; l.skyFoodData = Array.ConvertAll(new[] { "虾", "茄子", "南瓜" }, f => new PlatingSkyFoodData { skyFoodName = f, prefObj = Food(f) }); });
            return Prefab(go);
        }

        static GameObject Food(string name)
        {
            GameObject go = Obj(name);
            go.Look();
            return Prefab(go);
        }
    }
}
