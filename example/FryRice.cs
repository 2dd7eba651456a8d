// 炒菠萝饭: pineapple rice fried on the stove. Its steps: the scoop of pineapple dropped on the
// pan (Drop, then ADD_SOY) and the stir, which drives the pan's clip by its progress (MIX_PAN) and
// ends with ADD_SOY; a finished stir loops the pan's next clip.
using UnityEngine;
using static Example.Kit;
using static Example.Stove;

namespace Example
{
    public static class FryRice
    {
        public static void Register() => CookingScene("炒菠萝饭", () =>
        {
            GameObject pan = Obj("炒锅", 0, -1).Tagged("锅");
            pan.Box(4, 2, true);
            pan.Bones();
            pan.Add<FryPineapple_Pan>(p => p.animationNames = new[] { "炒饭", "搅拌1", "炒饭1", "搅拌2", "炒饭2" });
            Build(3, Phase(1, 2, Scoop()), Phase(2, 3, Stir())).IsPlayAudioEffect = true;
        });

        static GameObject Scoop()
        {
            GameObject go = Obj("菠萝勺", 5, 1);
            go.Box(1.5f, 1);
            go.Add<FryPineapple_Scoop>(s =>
            {
                s.objTouch = go;
                s.mask = 1;
                s.hitTag = "锅";
                s.bone = go.Bones("Drop", 0.5f);
                s.ps = go.Add<ParticleSystem>();
                s.offset = new Vector2(0.5f, 1);
            });
            return Prefab(go);
        }

        static GameObject Stir()
        {
            GameObject go = Obj("搅拌", 0, -1);
            go.Box(4, 3);
            go.Add<FryNoodle_Touch>(t =>
            {
                t.objTouch = go;
                t.mask = 1;
                t.moveEvent = "MIX_PAN";
                t.finishedNotifyEventType = "ADD_SOY";
                t.touchPhaseData = new[]
                {
                    new TouchPhaseData { type = MoveType.up, length = 2, touchPos = new Vector2(0, -1) },
                    new TouchPhaseData { type = MoveType.down, length = 2, touchPos = new Vector2(0, 1) },
                };
            });
            return Prefab(go);
        }
    }
}
