// 切菜: the dish's foods come onto the board one after another and are cut by dragging the knife
// Food() also makes the peeled shrimp of 剥虾.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class CutBoard
    {
        public static void Register() => CookingScene("切菜", () =>
        {
            Obj("刀进度", 0, 4.5f).Add<CutFoodCharge>(c => c.sr = c.gameObject.Look(200, 20));
            Obj("切菜数据").Add<CutFoodData>(d => d.cutFoodPhaseData = new[]
            {
                new CutFoodPhaseData { dishName = "炒面", prefObject = new[] { Pepper(), Onion() } },
            });
        });

        /// Two cuts: the knife dragged down, then turned and dragged left.
        static GameObject Pepper()
        {
            GameObject go = Food("青椒"), knife = Knife(go);
            Cuts(go, Phase(CutType.fromTo, CutDirection.down, -1, 1, 0, 2, "切1", knife),
                Phase(CutType.fromTo, CutDirection.left, 1.5f, 0, 90, 2, "切2", knife));
            return Prefab(go);
        }

        /// A cut sawed up and down within a unit of the knife's place, then an arc: the knife held
        /// left of its place and moved up and down (the clip follows its angle, the go-back hint shows).
        static GameObject Onion()
        {
            GameObject go = Food("洋葱"), knife = Knife(go);
            CutPhaseData saw = Phase(CutType.fromTo, CutDirection.upDown, 0, 1, 0, 3, "切1", knife);
            saw.cutRange = 1;
            Cuts(go, saw, Phase(CutType.fromTo, CutDirection.unlimited, 1, 0, 45, 4, "切2", knife));
            return Prefab(go);
        }

        static void Cuts(GameObject go, params CutPhaseData[] phases) => go.GetComponent<CutFood>().cutPhaseData = phases;

        static GameObject Knife(GameObject food)
        {
            GameObject knife = Obj("刀", 0, 0, food).Off();
            knife.Look();
            knife.Box(0.5f, 2);
            return knife;
        }

        /// A food: its armature and the animator whose appear and disappear clips start it and
        /// take it away.
        public static GameObject Food(string name, GameObject parent = null)
        {
            GameObject go = Obj(name, 0, 0, parent);
            GameObject clip = Obj("动画", 0, 0, go);
            clip.Add<CutFoodAnimatorControl>();
            go.Add<CutFood>(c =>
            {
                c.food = Obj(name + "肉", 0, 0, go).Bones();
                c.animator = clip.Add<Animator>();
                c.animator.AddClipEvent("state", 0, 0.5f, "Appear");
                c.animator.AddClipEvent("state", 1, 0.5f, "Disappear");
            });
            return go;
        }

        public static CutPhaseData Phase(CutType type, CutDirection dir, float x, float y, float angle, float length, string clip, GameObject with) =>
            new CutPhaseData
            {
                cutType = type, cutDirection = dir, knifePos = new Vector2(x, y), knifeAngle = new Vector3(0, 0, angle),
                cutLength = length, cutAnimationName = clip, cutOverAnimationName = clip + "完", objWith = with,
            };
    }
}
