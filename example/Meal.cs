// The meal's scenes: the street with its passers-by (寿司游戏入口), the restaurant with the roles,
// seats, waiter, menu book, scroll and coins (餐馆内部), and 寿司迷宫, a placeholder, since the
// game's code holds none of its parts.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Example.Kit;

namespace Example
{
    public static class Meal
    {
        /// <summary>
        /// The same five roles make both the street walkers and the seated guests.
        /// </summary>
        static readonly string[] Roles = { "小狗", "小猴", "小鹿", "浣熊", "小兔" };

        public static void Register()
        {
            // The street is a plain scene, while the restaurant gets the whole cooking kit.
            Scene("寿司游戏入口", Street);
            CookingScene("餐馆内部", Restaurant);
            Scene("寿司迷宫", () => Label("寿司迷宫", Ui("UI")).text = "寿司迷宫");
        }

        static void Street()
        {
            // One walker prefab per role, in the order of Roles.
            GameObject[] walkers = Array.ConvertAll(Roles, Walker);
            // Two trigger walls tagged "Wall" at x = ±15; the birth points at ±12 lie inside them.
            Obj("左墙", -15, -5).Tagged("Wall").Box(1, 10, true);
            Obj("右墙", 15, -5).Tagged("Wall").Box(1, 10, true);
            Obj("街道").Add<StartSuShi>(s =>
            {
                s.animationOfCustumers = walkers;
                s.leftBornPos = Obj("左出生点", -12, -5).transform;
                s.rightBornPos = Obj("右出生点", 12, -5).transform;
                s.objs = new[] { Obj("餐馆", 0, 2).Bones().gameObject };
            });
        }

        /// A passer-by: a walking armature, the walk-in armature, the area a tap hits and the feet
        /// that meet the walls.
        static GameObject Walker(string role)
        {
            GameObject go = Obj(role);
            GameObject touch = Obj("点击区", 0, 0, go);
            touch.Add<PolygonCollider2D>(c => c.size = new Vector2(2, 2));
            // The feet sit 1.5 below the walker, a 0.5 trigger that meets the walls.
            GameObject feet = Obj("脚", 0, -1.5f, go);
            feet.Box(0.5f, 0.5f, true);
            feet.Add<EnterRoleCollider>();
            go.Add<CustumerAnimation>(c =>
            {
                c.objTouch = touch;
                c.roleName = role;
                c.animation = Obj("行走", 0, 0, go).Bones();
                c.roleWalkBack = Obj("进店", 0, 0, go).Bones();
            });
            return Prefab(go);
        }

        static void Restaurant()
        {
            // Camera.main finds the camera that Base made and tagged MainCamera, which exists
            // because each scene's load runs Base before its builders.
            Camera.main.gameObject.Add<ResturantCamera>(c => { c.minX = 0; c.maxX = 20; });
            Obj("餐馆数据").Add<ResturantData>(d =>
            {
                d.prefDog = Role("小狗");
                d.prefMonkey = Role("小猴");
                d.prefDeer = Role("小鹿");
                d.prefRaccoon = Role("浣熊");
                d.prefRabbit = Role("小兔");
            });

            // The menu is made inactive before the manager so objMenu can point at it.
            GameObject menu = Ui("菜单").Off();
            Obj("餐馆").Add<ResturantManager>(m =>
            {
                m.boneCatWaiter = Obj("猫服务员", -4, 0).Bones();
                m.objMenu = menu;
                // Seats at x = 4, 8 and 12 and y = 0.28, the height Role gives each guest.
                for (int i = 0; i < 3; i++) m.listSeats.Add(Obj("座位" + (i + 1), 4 + 4 * i, 0.28f));
            });
            menu.Add<ResturantMenu>(m =>
            {
                m.book = Ui("菜谱", menu).Bones();
                m.nextPageName = new[] { "翻页1", "翻页2" };
                m.previousPageName = new[] { "回页1", "回页2" };
                m.objDishPages = new[] { Ui("菜品页1", menu).Off(), Ui("菜品页2", menu).Off() };
                // Add runs its init at once, so the lambda reads the current i; i < 4 puts dishes
                // 0–3 on the first page and, with seven dishes, 4–6 on the second.
                for (int i = 0; i < Dishes.Length; i++)
                {
                    GameObject page = m.objDishPages[i < 4 ? 0 : 1];
                    ResturantDish dish = Ui(Dishes[i][0], page).Add<ResturantDish>(d => d.dishName = Dishes[i][0]);
                    dish.gameObject.Add<Button>().onClick.AddListener(dish.SelectDish);
                }
                m.btnNextPage = Btn("下一页", menu, m.NextPage);
                m.btnPreviousPage = Btn("上一页", menu, m.PreviousPage);
                m.objPages = new[] { Ui("分类1", menu), Ui("分类2", menu).Off() };
                // The first category is shown and current; the second starts inactive.
                m.objCurPage = m.objPages[0];
                Btn("向左", menu, m.TurnLeft);
                Btn("向右", menu, m.TurnRight);
                // ResturantManager.Instance is read when the button is clicked, not when it is
                // built.
                Btn("关闭菜单", menu, () => ResturantManager.Instance.CloseMenu());
            });

            GameObject bar = Ui("金币栏");
            Image bag = Picture("金币袋", bar);
            // The coin bag is placed at world (-8, 4) after it is made.
            bag.transform.position = new Vector3(-8, 4, 0);
            bar.Add<GoldManager>(g => { g.imageGold = bag; g.textGoldNum = Label("金币数", bar); });
        }

        /// A seated guest: walking and eating armatures, the two tips and the coin it pays with.
        static GameObject Role(string role)
        {
            GameObject go = Obj(role);
            go.Box(2, 3);
            go.Add<ResturantRole>(r =>
            {
                r.objTipSitDown = Obj("坐下提示", 0, 2, go).Off();
                r.objTipDish = Obj("点菜提示", 0, 2, go).Off();
                r.roleBone = Obj("走", 0, 0, go).Bones();
                // The eating armature starts on an inactive child.
                r.roleEat = Obj("吃", 0, 0, go).Off().Bones();
                r.animationEatNoodle = "EatNoodle";
                r.offset = new Vector3(1, 0, 0);
                // Each guest builds its own coin prefab, so five are made.
                r.prefGold = Coin();
            });
            // Every guest prefab starts at (-8, 0.28), the seats' height, left of the waiter at x
            // = -4.
            go.transform.position = new Vector3(-8, 0.28f, 0);
            return Prefab(go);
        }

        static GameObject Coin()
        {
            GameObject go = Obj("金币");
            GameObject touch = Obj("点击区", 0, 0, go);
            touch.Box();
            // Taps are read on the child box, while the Animator is on the coin's root.
            go.Add<Gold>(g => { g.mask = 1; g.objTouch = touch; g.animator = go.Add<Animator>(); });
            return Prefab(go);
        }
    }
}
