// Builders for the plainest scene data that the game's scripts read: named objects at world
// positions, blank art, box colliders, armatures, buttons, and the kits that every scene and every
// cooking scene share. Scenes register themselves in a static Register method (see Scenes.cs).
using System;
using System.Collections.Generic;
using System.Reflection;
using DragonBones;
using UnityEngine;
using Animation = UnityEngine.Animation;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    public static class Kit
    {
        /// GameManager's dishes: each phase is a scroll clip and the scene that it loads.
        public static readonly string[][] Dishes =
        {
            new[] { "炒面", "拉面", "切菜", "炒面" },
            new[] { "煎饺", "剁菜", "包饺子", "煎饺子", "寿司摆盘" },
            new[] { "蒸饺", "剁菜", "包饺子", "蒸饺子", "寿司摆盘" },
            new[] { "炸虾", "剥虾", "空中切菜", "挂蛋液", "寿司摆盘" },
            new[] { "白灼虾", "剥虾", "煮虾", "寿司摆盘" },
            new[] { "豆腐", "磨豆浆", "煮豆浆", "压豆腐", "寿司摆盘" },
            new[] { "菠萝饭", "飞刀切菜", "炒菠萝饭", "做菠萝", "烤菠萝", "寿司摆盘" },
        };

        public static ScrollDishData[] ScrollDishes()
        {
            return Array.ConvertAll(Dishes, d => new ScrollDishData
            {
                dishName = d[0],
                phaseData = Array.ConvertAll(d[1..], s => new ScrollPhaseData { gameName = s, animationName = "阶段" + Array.IndexOf(d, s, 1) }),
            });
        }

        static readonly Dictionary<string, List<Action>> builders = new Dictionary<string, List<Action>>();

        /// Registers a scene, or adds more objects to one, on the camera and scene loader that every
        /// scene has.
        public static void Scene(string name, Action build)
        {
            if (!builders.TryGetValue(name, out List<Action> list))
            {
                builders[name] = list = new List<Action>();
                Engine.RegisterScene(name, () => { Base(); list.ForEach(b => b()); });
            }
            list.Add(build);
        }

        /// Registers a cooking scene: the base plus the cooking kit.
        public static void CookingScene(string name, Action build) => Scene(name, () => { Cooking(); build(); });

        /// An object at the world position (x, y), under parent if one is given.
        public static GameObject Obj(string name, float x = 0, float y = 0, GameObject parent = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent.transform, false);
            go.transform.position = new Vector3(x, y, 0);
            return go;
        }

        public static GameObject Ui(string name, GameObject parent = null)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent.transform, false);
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> init = null) where T : Component
        {
            T c = go.AddComponent<T>();
            init?.Invoke(c);
            return c;
        }

        public static GameObject Off(this GameObject go)
        {
            go.SetActive(false);
            return go;
        }

        public static GameObject Tagged(this GameObject go, string tag)
        {
            go.tag = tag;
            return go;
        }

        public static BoxCollider2D Box(this GameObject go, float w = 1, float h = 1, bool trigger = false) =>
            go.Add<BoxCollider2D>(b => { b.size = new Vector2(w, h); b.isTrigger = trigger; });

        public static Sprite Art(int w = 100, int h = 100) =>
            Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), Vector2.one * 0.5f);

        public static SpriteRenderer Look(this GameObject go, int w = 100, int h = 100) =>
            go.Add<SpriteRenderer>(r => r.sprite = Art(w, h));

        /// An armature; pairs of clip name and seconds set clips that are not 1 s long.
        public static UnityArmatureComponent Bones(this GameObject go, params object[] clips)
        {
            var bones = go.AddComponent<UnityArmatureComponent>();
            for (int i = 0; i + 1 < clips.Length; i += 2) bones.SetClipLength((string)clips[i], Convert.ToSingle(clips[i + 1]));
            return bones;
        }

        public static Button Btn(string name, GameObject parent, UnityAction onClick)
        {
            Button b = Ui(name, parent).Add<Button>();
            b.onClick.AddListener(onClick);
            return b;
        }

        public static Text Label(string name, GameObject parent) => Ui(name, parent).Add<Text>();

        public static Image Picture(string name, GameObject parent, int w = 100, int h = 100) =>
            Ui(name, parent).Add<Image>(i => i.sprite = Art(w, h));

        /// Sets a private [SerializeField] field, as a scene file would.
        public static void Set(object target, string field, object value) =>
            target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

        public static GameObject Prefab(GameObject go) => Engine.Prefab(go);

        static void Base()
        {
            Obj("Main Camera", 0, 0).Tagged("MainCamera").Add<Camera>().transform.position = new Vector3(0, 0, -10);
            GameObject loader = Obj("SceneLoader");
            Canvas canvas = Ui("Canvas", loader).Add<Canvas>();
            loader.Add<SceneLoader>(l => { l.canvas = canvas; l.spriteRenderer = Picture("遮罩", canvas.gameObject, 1920, 1080); });
        }

        /// The hints, timer, scroll, pause menu, charge bar and camera zoom of every cooking scene.
        static void Cooking()
        {
            GameObject tips = Obj("Tips");
            GameObject finger = Obj("手指", 0, 0, tips).Off();
            finger.Look();
            GameObject tip = Obj("提示", 0, 0, tips).Off();
            tip.Look();
            tips.Add<Tips_Touch>(t =>
            {
                t.objFinger = finger;
                t.animationTip = tip.Add<Animation>();
                t.spArrow = Art();
                t.spRotateArrow = Art();
                t.spFinger = Art();
            });
            GameObject fingerTips = Obj("FingerTips", 0, -20);
            Obj("Finger", 0, -20, fingerTips).Look();
            fingerTips.Add<Finger_Tips>();

            GameObject ui = Ui("UI").Add<Canvas>().gameObject;
            ui.Add<SushiMakeTimer>(t => t.textTime = Label("时间", ui));

            GameObject whole = Ui("卷轴面板", ui).Off();
            GameObject gm = Obj("GameManager");
            gm.Add<GameManager>(g =>
            {
                g.img = Picture("下一步", whole);
                g.particleSystems = new[] { Obj("彩带1", -3, 0, gm).Add<ParticleSystem>(), Obj("彩带2", 3, 0, gm).Add<ParticleSystem>() };
                g.objWhole = whole;
                g.scroll = Ui("卷轴", whole).Bones();
                g.objCloseBtn = Btn("关闭", whole, g.Close).gameObject;
                g.objGo = Btn("开始", whole, g.EnterNextPhaseNow).gameObject;
                g.scrollDishData = ScrollDishes();
            });

            GameObject pause = Ui("暂停面板", ui).Off();
            ui.Add<GameUI>(g =>
            {
                g.objUI = pause;
                g.objPauseButton = Btn("暂停", ui, g.Pause).gameObject;
                Btn("继续", pause, g.Continue);
                Btn("重玩", pause, g.Replay);
                Btn("返回", pause, () => g.Return("寿司游戏入口"));
            });

            Obj("能量条", 0, 4).Add<UI_Charge>(c => c.sr = c.gameObject.Look(200, 20));
            Obj("CameraScale").Add<CameraScale>();
        }
    }
}
