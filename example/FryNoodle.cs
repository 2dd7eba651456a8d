// 炒面: noodles fried on the stove. Its steps: the noodles and the greens, dragged into the pan
// (each spawns its pieces and posts ADD_SOY), and the stir, whose gestures roll the pan (ROLL_PAN)
// and end with ADD_SOY; the noodles and the pan's food darken with the progress.
using DragonBones;
using UnityEngine;
using Animation = UnityEngine.Animation;
using static Example.Kit;
using static Example.Stove;

namespace Example
{
    public static class FryNoodle
    {
        public static void Register() => CookingScene("炒面", () =>
        {
            GameObject pan = Obj("炒锅", 0, -1).Tagged("锅");
            pan.Box(4, 2, true);
            UnityArmatureComponent bone = pan.Bones();
            pan.Add<FryNoodle_Pan>();
            GameObject noodles = Obj("面", 0, -1, pan);
            noodles.Add<FryNoodle_FryFood>(f => { f.mr = noodles.Add<MeshRenderer>(); f.bone = bone; f.animationRoll = noodles.Add<Animation>(); });
            Obj("锅底", 0, -1, pan).Look().gameObject.Add<FryNoodle_PanFood>();
            Build(4, Phase(1, 2, Food("面条", false)), Phase(2, 3, Food("青菜", true)), Phase(3, 2, Stir())).IsPlayAudioEffect = true;
        });

        static GameObject Food(string name, bool gone)
        {
            GameObject go = Obj(name, 5, 1), piece = Obj(name + "段");
            go.Box(1.5f, 1);
            piece.Look();
            go.Add<FryNoodle_Food>(f =>
            {
                f.objTouch = go;
                f.mask = 1;
                f.hitTag = "锅";
                f.destroyOnDest = gone;
                f.animationPull = go.Add<Animation>();
                f.ps = go.Add<ParticleSystem>();
                f.prefObjs = new[] { Prefab(piece) };
                f.createPoses = new[] { new Vector2(0.5f, -1) };
            });
            return Prefab(go);
        }

        static GameObject Stir()
        {
            GameObject go = Obj("翻炒", 0, -1);
            go.Box(4, 3);
            go.Add<FryNoodle_Touch>(t =>
            {
                t.objTouch = go;
                t.mask = 1;
                t.finishedNotifyEventType = "ADD_SOY";
                t.touchPhaseData = new[]
                {
                    new TouchPhaseData { type = MoveType.up, length = 2, touchPos = new Vector2(0, -1), notifyEventType = "ROLL_PAN" },
                    new TouchPhaseData { type = MoveType.down, length = 2, touchPos = new Vector2(0, 1), notifyEventType = "ROLL_PAN" },
                };
            });
            return Prefab(go);
        }
    }
}
