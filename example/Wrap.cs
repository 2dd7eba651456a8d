// 包饺子: each dumpling is folded by the wrap gesture, then pinched at its two corners;
// its LIGHT_ICON lights an icon, the done dumpling goes and the next comes; the last icon ends the scene.
using DragonBones;
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Wrap
    {
        public static void Register() => CookingScene("包饺子", () =>
        {
            // One dumpling object is built once and given to both lists below, so both dish names,
            // 煎饺 and 蒸饺, bring out that same object.
            GameObject dumpling = Dumpling();
            Obj("装载").Add<Plating_LoadData>(d =>
            {
                d.postNotifyEventType = "WRAP_DUMPLING";
                d.platingData = new[] { new PlatingDishData { dishName = "煎饺", prefObj = dumpling }, new PlatingDishData { dishName = "蒸饺", prefObj = dumpling } };
            });
            Obj("图标").Add<CutFood_CutProgress>(p =>
            {
                p.postEachPhaseEvent = "NEXT_DUMPLING";
                p.postNotifyEventType = "GAME_FINISHED";
                p.sr = new[] { Obj("图标1", -1, 4).Look(), Obj("图标2", 1, 4).Look() };
            });
            Obj("下一个").Add<Prefab_Creator>(c =>
            {
                // The event names chain the objects: 装载 and 下一个 both post WRAP_DUMPLING, which the
                // dumpling's FoodMake_Touch listens for, and 下一个 listens for the NEXT_DUMPLING
                // that 图标 is set to post for each phase.
                c.listenNotifyEventType = "NEXT_DUMPLING";
                c.postNotifyEventType = "WRAP_DUMPLING";
                c.prefabData = new[] { new PrefabData { dishName = "煎饺", prefObj = dumpling }, new PrefabData { dishName = "蒸饺", prefObj = dumpling } };
            });
        });

        /// A dumpling skin: swipe up to fold it, down to press it, then hold each corner.
        static GameObject Dumpling()
        {
            GameObject go = Obj("饺子");
            // One armature serves both steps: FoodMake_Touch gets it as bone and
            // FoodMake_MakeDumpling as boneFood, so the fold clips and the pinch clips play on the
            // same skin.
            UnityArmatureComponent skin = Obj("饺子皮", 0, 0, go).Bones();
            // The 4 by 4 touch area starts switched off, as do the pinch spots made below.
            GameObject area = Obj("饺子皮区", 0, 0, go).Off();
            area.Box(4, 4);
            go.Add<FoodMake_Touch>(t =>
            {
                t.mask = 1;
                t.listenNotifyEventType = "WRAP_DUMPLING";
                t.postNotifyEventType = "WRAP_DUMPLING_COMPLETED";
                t.audioName = "刺";
                t.bone = skin;
                // Both fold phases use the same area: a swipe of 3 units up plays 对折, then a swipe
                // of 3 units down plays 压边.
                t.phaseData = new[]
                {
                    new WrapDumpingPhaseData { objTouch = area, animationName = "对折", finishedAnimationName = "对折完成", moveLength = 3, moveType = MoveType.up },
                    new WrapDumpingPhaseData { objTouch = area, animationName = "压边", finishedAnimationName = "压边完成", moveLength = 3, moveType = MoveType.down },
                };
            });
            GameObject spots = Obj("捏合点", 0, 0, go).Off();
            go.Add<FoodMake_MakeDumpling>(m =>
            {
                m.mask = 1;
                m.objMakePos = spots;
                m.boneFood = skin;
                m.maxCharge = 1;
                // The spots sit 1.5 either side of the skin's centre and 0.5 below it, each a 1 by
                // 1 box paired with its own clip, 捏左 or 捏右.
                m.phaseData = new[] { Spot(spots, "左角", -1.5f, "捏左"), Spot(spots, "右角", 1.5f, "捏右") };
            });
            return Prefab(go);
        }

        static MakeDumplingPhaseData Spot(GameObject spots, string name, float x, string clip)
        {
            GameObject spot = Obj(name, x, -0.5f, spots);
            spot.Box(1, 1);
            return new MakeDumplingPhaseData { objTouch = spot, animationName = clip };
        }
    }
}
