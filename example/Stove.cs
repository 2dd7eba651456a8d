// The stove that every CookDumpling_WorkProgress scene cooks on: the progress bar with a mark per
// phase, where cooking waits for the fire size and the phase's step object; the fire gauge with its
// buttons (加火, 减火 at 5.1, ±2, where the work progress points its finger), the switch (开关), the
// flame and the smoke; and the foods tapped into it.
using System;
using UnityEngine;
using UnityEngine.UI;
using static Example.Kit;

namespace Example
{
    public static class Stove
    {
        /// A phase: the progress where it waits, the fire size it wants and its step object (or none).
        public static CookDumplingPhaseData Phase(float at, int fire, GameObject step) =>
            new CookDumplingPhaseData { progress = at, fireSize = fire, prefSoy = step };

        public static CookDumpling_WorkProgress Build(float max, params CookDumplingPhaseData[] phases)
        {
            GameObject ui = GameObject.Find("UI");
            GameObject bar = Ui("进度条", ui), tips = Ui("火力提示", ui).Off();
            bar.transform.position = new Vector3(0, 4.5f, 0);
            foreach (CookDumplingPhaseData p in phases) p.obj = Ui("标记", bar);
            var fire = Obj("火力表").Add<CookDumpling_FireProgress>(f => f.img = Picture("火力", ui, 20, 100));
            var work = Obj("灶台").Add<CookDumpling_WorkProgress>(w =>
            {
                w.dumplingCount = 0;
                w.img = Picture("进度", bar, 400, 20);
                w.maxProgress = max;
                w.objTips = tips;
                w.textFireSize = Label("火力数", tips);
                w.imgTips = Picture("火力图", tips);
                w.phaseData = phases;
                w.tipsSprite = Array.ConvertAll(new[] { 1, 2, 3, 4, 5 }, n => new FireTipsSprite { fireSize = n, sprite = Art(40, 40 * n) });
            });
            At(Btn("加火", ui, fire.AddFire), 5.1f, 2);
            At(Btn("减火", ui, fire.ReduceFire), 5.1f, -2);
            At(Btn("开关", ui, work.OpenFire), 5.1f, -4);
            Obj("火", 0, -3).Add<ParticleSystem>().gameObject.Add<FryNoodle_OpenFire>();
            Obj("烟", 0, 1).Add<ParticleSystem>().gameObject.Add<Ef_Smoke>();
            return work;
        }

        public static void At(Component c, float x, float y) => c.transform.position = new Vector3(x, y, 0);

        /// Foods to tap (a Button each) that glide to their slots; each lays a colour that follows
        /// the progress.
        public static void Foods(string name, bool destroyOnDest, params Vector2[] slots)
        {
            GameObject plate = Obj(name + "盘", -7, 0);
            plate.Add<CookDumpling_Enter>();
            for (int i = 0; i < slots.Length; i++)
            {
                GameObject slot = Obj("位" + (i + 1), slots[i].x, slots[i].y);
                GameObject food = Ui(name + (i + 1), plate);
                food.transform.position = new Vector3(-7, 3 - 2 * i, 0);
                food.Add<Image>(m => m.sprite = Art());
                CookDumpling_Dumpling d = food.Add<CookDumpling_Dumpling>(f => { f.img = Picture("焦色", food); f.destroyOnDest = destroyOnDest; });
                food.Add<Button>().onClick.AddListener(() => d.MoveTo(slot));
            }
        }
    }
}
