// 拉面: the machine pushes out a noodle; once it is long enough, letting go of the mouse cuts it
// and the cut noodle shrinks into the next bowl.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Noodle
    {
        public static void Register() => CookingScene("拉面", () =>
        {
            GameObject noodle = Obj("面条", 1, 1);
            noodle.Look(200, 40);
            GameObject cut = Obj("切面");
            cut.Look(60, 60);
            cut.Add<Animator>();
            GameObject machine = Obj("拉面机", -3, 1);
            machine.Add<CutNoodle>(n =>
            {
                n.prefNoodle = Prefab(noodle);
                n.prefCutNoodle = Prefab(cut);
                n.mechine = Obj("机器", -3, 1, machine).Bones();
                n.objParent = Obj("切口", 3, 1, machine);
                n.objContainers = new[] { Obj("碗1", -2, -3), Obj("碗2", 2, -3) };
            });
        });
    }
}
