// 诊所 and levelSickbed, the clinic: pictures come every 2 s, then the hospital button; inside,
// the dog walks in and the door closes. The talking doctor (FadeAnimation) is a UI armature drawn by
// UnityUGUIDisplay, and the sign keeps its pivot at its foot (SpritePivot).
using System;
using DragonBones;
using UnityEngine;
using UnityEngine.UI;
using static Example.Kit;

namespace Example
{
    public static class Clinic
    {
        public static void Register()
        {
            Scene("诊所", () =>
            {
                GameObject ui = Ui("UI").Add<Canvas>().gameObject;
                GameObject doctor = Ui("医生", ui);
                doctor.Add<FadeAnimation>(f => f.bones = doctor.Bones());
                doctor.Add<UnityUGUIDisplay>(d => d.sharedMesh = new Mesh());
                Obj("招牌", 0, 3).Look().gameObject.Add<SpritePivot>(p => p.pivot = new Vector2(0.5f, 0));
                GameObject hospital = Ui("医院", ui);
                Obj("诊所").Add<StartGame>(s =>
                {
                    s.prefabs = Array.ConvertAll(new[] { "图1", "图2", "图3" }, n => Prefab(Picture(n, null).gameObject));
                    s.hospital = hospital;
                    s.canvasTransform = ui.transform;
                    hospital.Add<Button>().onClick.AddListener(s.ButtonHospital);
                });
            });
            Scene("levelSickbed", () =>
            {
                GameObject front = Obj("前门", 0, 0);
                front.Look();
                Obj("病房").Add<ClinicInside>(c =>
                {
                    c.doorClose = Obj("关着的门", 4, 0);
                    c.doorOpen = Obj("开着的门", 4, 0);
                    c.frontDoor = front;
                    c.dogAnimation = Obj("小狗", -3, 0).Bones();
                });
                Obj("门", 4, 0).Add<DoorAnimation>(d => d.frontDoor = front);
            });
        }
    }
}
