// 煮豆浆: soy milk on the stove. Its steps: the fan with its thermometer, the scoop with its
// bubbles and the glucose, each ending with ADD_SOY; the pan cooks while the fire is on.
using UnityEngine;
using static Example.Kit;
using static Example.Stove;

namespace Example
{
    public static class SoyMilk
    {
        public static void Register() => CookingScene("煮豆浆", () =>
        {
            GameObject pan = Obj("锅", 0, -1).Tagged("锅");
            pan.Box(4, 2, true);
            pan.Add<CookSoyBean_Pan>(p => { p.bonePan = pan.Bones(); p.mat = Obj("豆花", 0, -1, pan).Add<MeshRenderer>().material; });
            Build(4, Phase(1, 2, Fan()), Phase(2, 1, Scoop()), Phase(3, 3, Glucose()));
        });

        /// The thermometer, cooled by the fan beside it while the fan is held.
        static GameObject Fan()
        {
            GameObject go = Obj("温度计", 4, 0);
            go.Add<CookSoyBean_Thermometer>(t => { t.sr = go.Look(20, 100); t.maxProgress = 2; t.destProgress = 1; });
            GameObject fan = Obj("风扇", -4, 1, go), touch = Obj("扇柄", -4, 1, fan);
            touch.Box(1.5f, 1.5f);
            fan.Add<CookSoyBean_Fan>(f => { f.objTouch = touch; f.mask = 1; f.bone = fan.Bones(); f.minY = -1; f.maxY = 3; });
            return Prefab(go);
        }

        /// Three bubbles on the milk and the scoop that picks them up.
        static GameObject Scoop()
        {
            GameObject go = Obj("浮沫");
            for (int i = 0; i < 3; i++)
            {
                GameObject b = Obj("泡泡" + (i + 1), -1.5f + 1.5f * i, -0.5f, go).Tagged("泡泡");
                b.Box(0.5f, 0.5f, true);
                b.Bones();
                b.Add<CookSoyBean_Bubble>();
            }
            GameObject scoop = Obj("勺子", 5, 0, go), handle = Obj("勺柄", 5, 0, scoop);
            scoop.Box(0.6f, 0.6f, true);
            handle.Box(1, 1);
            scoop.Add<CookSoyBean_Scoop>(s => { s.objTouch = handle; s.mask = 1; s.hitTag = "泡泡"; s.animationScoop = scoop.Add<Animation>(); });
            return Prefab(go);
        }

        static GameObject Glucose()
        {
            GameObject go = Obj("葡萄糖", 5, 0);
            go.Box(1, 1.5f);
            go.Add<CookSoyBean_Glucose>(g =>
            {
                g.objTouch = go;
                g.mask = 1;
                g.hitTag = "锅";
                g.animationSoyBottle = go.Add<Animation>();
                g.psEffect = Obj("粉末", 0, 0, go).Add<ParticleSystem>();
                g.pullPos = new Vector2(1, 0.5f);
            });
            return Prefab(go);
        }
    }
}
