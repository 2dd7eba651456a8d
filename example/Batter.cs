// 挂蛋液: the sauce bottles poured into the pot, the eggs tapped into the bowl, the
// stirring gesture and each saved sky food battered and fried, chained by
// ADD_SOY_COMPLETED, ADD_EGG_COMPLETED and MIX_EGG_COMPLETED.
using DragonBones;
using UnityEngine;
using Animation = UnityEngine.Animation;
using static Example.Kit;

namespace Example
{
    public static class Batter
    {
        /// <summary>
        /// CookingScene puts this builder after Base and Cooking, so the camera, scene loader,
        /// hints, timer and GameManager already exist on each load when these objects are made.
        /// </summary>
        public static void Register() => CookingScene("挂蛋液", () =>
        {
            // The tag "锅" is the hitTag that Bottle gives both bottles, so this 3×2 trigger is the
            // target they are dragged onto.
            GameObject pot = Obj("锅", -6, -2).Tagged("锅");
            pot.Box(3, 2, true);
            Obj("加酱").Add<FoodMake_AddSoy>(a =>
            {
                a.bone = pot.Bones();
                // Two phases in order, soy sauce then flour; both bottles pour at the same point
                // (-5, 0.5), and each phase names the pot clip it plays.
                a.phaseData = new[]
                {
                    new AddSoyPhaseData { prefSoy = Bottle("酱油", "锅", new Vector2(-5, 0.5f)), animationName = "加酱油" },
                    new AddSoyPhaseData { prefSoy = Bottle("面粉", "锅", new Vector2(-5, 0.5f)), animationName = "加面粉" },
                };
            });

            // The tag "碗" matches the hitTag of the egg built in Egg.
            GameObject bowl = Obj("碗", 0, -1).Tagged("碗");
            bowl.Box(4, 10, true);
            // One armature is shared by the egg tapping and the stirring (t.bone below), so both
            // play their clips on the bowl.
            UnityArmatureComponent bones = bowl.Bones();
            Obj("打蛋").Add<CatchFood_AddEgg>(e => { e.bone = bones; e.prefFood = new[] { Egg() }; e.actNames = new[] { "打蛋1", "打蛋2" }; });
            // The three walls tagged "消除墙" close the bowl area on three sides: the floor at y = -7
            // is 34 wide, so it spans x = -17 to 17 and meets the side walls at x = ±17.
            Obj("消除墙", 0, -7).Tagged("消除墙").Box(34, 1, true);
            Obj("消除墙左", -17, 0).Tagged("消除墙").Box(1, 20, true);
            Obj("消除墙右", 17, 0).Tagged("消除墙").Box(1, 20, true);

            GameObject stir = Obj("搅拌", 0, -1);
            // Obj sets the world position after parenting, so the area sits at world (0, -1), on
            // its parent; it starts inactive.
            GameObject area = Obj("搅拌区", 0, -1, stir).Off();
            area.Box(6, 6);
            // Stirring waits for ADD_EGG_COMPLETED from the eggs and posts MIX_EGG_COMPLETED when
            // the rotate-right gesture of length 5 is done, then the component is destroyed.
            stir.Add<FoodMake_Touch>(t =>
            {
                t.mask = 1;
                t.listenNotifyEventType = "ADD_EGG_COMPLETED";
                t.postNotifyEventType = "MIX_EGG_COMPLETED";
                t.destroyOnFinished = true;
                t.audioName = "刺";
                t.bone = bones;
                t.phaseData = new[] { new WrapDumpingPhaseData { objTouch = area, animationName = "搅拌", finishedAnimationName = "搅拌完成", moveLength = 5, moveType = MoveType.rotateRight } };
            });

            Obj("油锅", 0, 2).Add<CatchFood_AddFood>(f =>
            {
                f.foodData = new[] { Fry("虾", "虾肉"), Fry("茄子", "茄子片"), Fry("南瓜", "南瓜片") };
                // Four slots 3 units apart at y = -2, for the three foods listed above.
                f.objPoses = new[] { Obj("位1", -4.5f, -2), Obj("位2", -1.5f, -2), Obj("位3", 1.5f, -2), Obj("位4", 4.5f, -2) };
            });
        });

        /// A bottle to drag onto the trigger tagged hitTag; it pours at pullPos and posts ADD_SOY.
        public static GameObject Bottle(string name, string hitTag, Vector2 pullPos)
        {
            // The bottle starts at (5, 1) with a solid, not trigger, 1×2 box, and it is its own
            // touch target.
            GameObject go = Obj(name, 5, 1);
            go.Box(1, 2);
            go.Add<FoodMake_SoyBottle>(b =>
            {
                b.objTouch = go;
                b.mask = 1;
                b.hitTag = hitTag;
                b.pullPos = pullPos;
                b.animationSoyBottle = go.Add<Animation>();
                // Obj places the particle at world (0, -1), not relative to the bottle, so with
                // the bottle at (5, 1) its local offset is (-5, -2).
                b.psEffect = Obj("倒出", 0, -1, go).Add<ParticleSystem>();
            });
            return Prefab(go);
        }

        /// An egg thrown in from either side: heavy enough to cross the bowl in 2–5 s.
        static GameObject Egg()
        {
            GameObject go = Obj("鸡蛋");
            go.Box(1, 1, true);
            // Mass 40 with gravityScale 0.05 keeps the egg's fall slow.
            go.Add<Rigidbody2D>(r => { r.mass = 40; r.gravityScale = 0.05f; });
            go.Add<CatchFood_FoodController>(f =>
            {
                f.objTouch = go;
                f.mask = 1;
                f.hitTag = "碗";
                f.bone = go.Bones();
                // The broken-egg armature sits on an inactive child.
                f.boneFail = Obj("碎蛋", 0, 0, go).Off().Bones();
            });
            return Prefab(go);
        }

        /// A sky food to batter: tapped into a slot, then tapped twice more to fry.
        static AddFoodData Fry(string skyFood, string name)
        {
            GameObject go = Obj(name);
            go.Box(1.5f, 1.5f);
            // This Animation is added but not assigned; the frying clip below is a separate one on
            // the "油花" child.
            go.Add<Animation>();
            go.Add<CatchFood_FryFood>(f =>
            {
                f.objTouch = go;
                f.mask = 1;
                f.sr = go.Look();
                f.animationFry = Obj("油花", 0, 0, go).Add<Animation>();
                f.transparents = new[] { 0.7f, 0.4f };
            });
            // skyFoodName ties the prefab to the sky food it batters.
            return new AddFoodData { skyFoodName = skyFood, prefObj = Prefab(go) };
        }
    }
}
