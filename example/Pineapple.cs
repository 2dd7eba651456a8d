// 做菠萝: filling the pineapple. Tap the bowl: the mince flies to the empty shell, a pineapple
// is made (START_MAKE_PINEAPPLE) and filled by a swipe (FoodMake_Touch), which lights an icon
// (LIGHT_ICON); three icons finish the scene. Plating_LoadData starts the timer and shows the scene.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Pineapple
    {
        public static void Register() => CookingScene("做菠萝", () =>
        {
            GameObject bowl = Obj("肉末碗", -5, -2), shell = Obj("菠萝壳", 0, 0).Off();
            bowl.Box(2, 1.5f);
            shell.Look();
            Obj("做菠萝").Add<MakePineapple_Controller>(c => { c.objTouch = bowl; c.mask = 1; c.objDest = shell; c.prefObj = Mince(); c.prefPineapple = Filled(); });
            GameObject icons = Obj("图标", 0, 4);
            icons.Add<CutFood_CutProgress>(p =>
            {
                p.postNotifyEventType = "GAME_FINISHED";
                p.sr = new[] { Obj("图标1", -1, 4, icons).Look(), Obj("图标2", 0, 4, icons).Look(), Obj("图标3", 1, 4, icons).Look() };
            });
            Obj("装载").Add<Plating_LoadData>(d => d.platingData = new PlatingDishData[0]);
        });

        static GameObject Mince()
        {
            GameObject go = Obj("肉末");
            go.Look();
            go.Add<MakePineapple_Mince>();
            return Prefab(go);
        }

        /// The pineapple being filled: swipe down over it. FoodMake_Touch glides its object to the
        /// origin when idle, so the pineapple stands there.
        static GameObject Filled()
        {
            GameObject go = Obj("菠萝"), touch = Obj("馅", 0, 0, go).Off();
            touch.Box(2, 2);
            go.Add<Animation>();
            go.Add<FoodMake_Touch>(t =>
            {
                t.mask = 1;
                t.audioName = "刺";
                t.listenNotifyEventType = "START_MAKE_PINEAPPLE";
                t.postNotifyEventType = "LIGHT_ICON";
                t.bone = go.Bones();
                t.phaseData = new[] { new WrapDumpingPhaseData { objTouch = touch, animationName = "填馅", finishedAnimationName = "填好", moveLength = 2, moveType = MoveType.down } };
            });
            return Prefab(go);
        }
    }
}
