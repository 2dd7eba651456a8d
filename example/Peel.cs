// 剥虾: each shrimp is scrubbed clean with the brush; for 炸虾 its shell is then pulled off
// (a CutFood). The shrimp is saved as the sky food 虾.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Peel
    {
        public static void Register() => CookingScene("剥虾", () =>
        {
            GameObject peeled = Shelled(), washed = Shrimp("虾", null);
            Obj("剥虾数据").Add<CutFoodData>(d => d.cutFoodPhaseData = new[]
            {
                new CutFoodPhaseData { dishName = "炸虾", prefObject = new[] { peeled, peeled } },
                new CutFoodPhaseData { dishName = "白灼虾", prefObject = new[] { washed, washed } },
            });
        });

        /// The shrimp to scrub, and behind it the shelled shrimp to peel by pulling the shell right.
        static GameObject Shelled()
        {
            GameObject go = Obj("虾");
            GameObject meat = CutBoard.Food("剥壳", go).Tagged("虾").Off();
            GameObject shell = Obj("虾壳", 0.5f, 0, meat).Off();
            shell.Look();
            CutFood cut = meat.GetComponent<CutFood>();
            cut.isSave = true;
            cut.food.gameObject.Box(2, 1);
            cut.cutPhaseData = new[] { CutBoard.Phase(CutType.peel, CutDirection.right, 0.5f, 0, 0, 2, "剥", shell) };
            Shrimp("虾身", go).GetComponent<PeelFood>().objPeel = meat;
            return Prefab(go);
        }

        /// A dirty shrimp: two stains, the brush that scrubs them and the foam that its last stroke
        /// fades in. With no peeled part it is saved itself.
        static GameObject Shrimp(string name, GameObject parent)
        {
            GameObject go = Obj(name, 0, 0, parent).Tagged("虾");
            go.Look();
            Obj("污渍1", -0.8f, 0.5f, go).Tagged("Stain").Box(0.4f, 0.4f, true);
            Obj("污渍2", 0.8f, -0.5f, go).Tagged("Stain").Box(0.4f, 0.4f, true);
            SpriteRenderer foam = Obj("泡沫", 0, 0, go).Look();
            foam.sharedMaterial = new Material { color = new Color(1, 1, 1, 0) };
            GameObject brush = Obj("刷子", 3, 0, go);
            brush.Box(0.6f, 0.6f, true);
            brush.Add<TakeFood_Food>(t => { t.objTouch = brush; t.mask = 1; });
            brush.Add<HandlerCollider>(h => { h.stainCount = 2; h.sr = foam; });
            GameObject clip = Obj("动画", 0, 0, go);
            clip.Add<PeelFood_Animator>();
            go.Add<PeelFood>(p =>
            {
                p.isSave = parent == null;
                p.animator = clip.Add<Animator>();
                p.animator.AddClipEvent("state", 0, 0.5f, "Appear");
                p.animator.AddClipEvent("state", 1, 0.5f, "Disappear");
            });
            return parent != null ? go : Prefab(go);
        }
    }
}
