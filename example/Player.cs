// Reads a player's commands, one a line, and runs the frames between them:
//   wait SECONDS · click X Y|NAME · down X Y|NAME · move X Y|NAME [SECONDS] · up · press NAME
//   send NAME METHOD [ARG] · load SCENE · show NAME · # a comment
// X and Y are world units; a NAME is an active object (or a path such as a/b) and stands for its
// collider's centre or its position.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    public static class Player
    {
        /// Loads a scene; with a dish, as if the player had reached that scene while cooking it.
        public static void Start(string scene, string dish = null)
        {
            // Scenes are registered before anything is loaded. RegisterAll returns at once on
            // later calls, so calling Start again does not add them twice.
            Scenes.RegisterAll();
            if (dish != null)
            {
                string[] phases = Array.Find(Kit.Dishes, d => d[0] == dish);
                DataManager data = DataManager.Instance;
                data.SaveSelectDish(dish);
                Dish d = data.GetDishData(dish);
                // The phase is the scene's index in the dish's list, searched from index 1 because
                // index 0 holds the dish name. For example, with phases {dish, 做菠萝, 烤菠萝, 寿司摆盘} and
                // scene 烤菠萝, the phase is 2. A scene not in the list (-1), or a dish not in
                // Kit.Dishes, gives phase 1.
                d.curPhase = phases == null ? 1 : Math.Max(1, Array.IndexOf(phases, scene, 1));
                data.UpdateDishData(d);
                data.SaveGameState(GameState.onGame);
            }
            Engine.LoadScene(scene);
        }

        public static void Run(TextReader input)
        {
            // Lines run one after another until the reader returns null. Each command steps its
            // own frames before the next line is read.
            for (string line; (line = input.ReadLine()) != null;) Do(line);
        }

        public static void Do(string line)
        {
            line = line.Trim();
            if (line == "" || line.StartsWith("#")) return;
            // The command is the first word. The rest, trimmed, is its argument, and is empty when
            // there is no space.
            int space = line.IndexOf(' ');
            string cmd = space < 0 ? line : line.Substring(0, space);
            string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
            Vector2? p;
            switch (cmd)
            {
                case "wait":
                    Engine.Run(Number(rest));
                    break;
                case "click":
                case "down":
                    // Point has already printed why the target was not found, so the line is
                    // dropped without running a frame.
                    if ((p = Point(rest)) == null) return;
                    Engine.SetMouse(p.Value);
                    Engine.PressMouse();
                    // One frame with the button held lets the game see the press. A click then
                    // releases on a second frame, while down stays pressed for later move and up
                    // lines.
                    Engine.Step();
                    if (cmd == "down") break;
                    Engine.ReleaseMouse();
                    Engine.Step();
                    break;
                case "move":
                    Move(rest);
                    break;
                case "up":
                    Engine.ReleaseMouse();
                    Engine.Step();
                    break;
                case "press":
                    // press skips the mouse and invokes onClick directly. GameObject.Find sees
                    // only active objects, and a disabled or non-interactable button is refused
                    // with a message.
                    Button b = GameObject.Find(rest)?.GetComponent<Button>();
                    if (b == null || !b.enabled || !b.interactable) { Engine.Print("[player] no button " + rest); return; }
                    b.onClick.Invoke();
                    Engine.Step();
                    break;
                case "send":
                    Send(rest);
                    break;
                case "load":
                    Engine.LoadScene(rest);
                    break;
                case "show":
                    Show(rest);
                    break;
                default:
                    Engine.Print("[player] unknown command " + cmd);
                    break;
            }
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static bool IsNumber(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _);

        /// Two numbers, or the position of an active object of that name.
        static Vector2? Point(string s)
        {
            string[] w = s.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Only exactly two words that both parse as numbers are a point. Anything else is
            // looked up whole as a name, so names with spaces such as 小框 (1) still work.
            if (w.Length == 2 && IsNumber(w[0]) && IsNumber(w[1])) return new Vector2(Number(w[0]), Number(w[1]));
            GameObject go = GameObject.Find(s);
            if (go == null) { Engine.Print("[player] nothing named " + s); return null; }
            Collider2D c = go.GetComponent<Collider2D>();
            // A collider's offset is added to the object's position, so the target is the
            // collider's centre rather than the pivot.
            return c != null ? (Vector2)go.transform.position + c.offset : (Vector2)go.transform.position;
        }

        static void Move(string s)
        {
            string[] w = s.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds = 0.2f;
            string target = s;
            // A final number is taken as the duration when the argument is three numbers, or a
            // name followed by a number, unless the whole text is itself an object's name. For
            // example, 星星 0.5 moves to 星星 over 0.5 s.
            if (w.Length == 3 && IsNumber(w[0]) && IsNumber(w[1]) && IsNumber(w[2]) || w.Length > 1 && !IsNumber(w[0]) && IsNumber(w[^1]) && GameObject.Find(s) == null)
            {
                seconds = Number(w[^1]);
                target = s.Substring(0, s.LastIndexOf(' '));
            }
            Vector2? to = Point(target);
            if (to == null) return;
            // The glide starts wherever the mouse was left by the previous command.
            Vector2 from = Input.mousePosition;
            // The frame count is the duration divided by the frame time, rounded, and at least 1.
            // At a frame time of 0.02 s, the default 0.2 s gives 10 frames, each moving a tenth of
            // the way and ending exactly on the target.
            int frames = Math.Max(1, Mathf.RoundToInt(seconds / Engine.FrameTime));
            for (int i = 1; i <= frames; i++)
            {
                Engine.SetMouse(from + (to.Value - from) * ((float)i / frames));
                Engine.Step();
            }
        }

        static void Send(string s)
        {
            string[] w = s.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // The last word is tried first as a method on the object named by the words before it.
            // Failing that, the last two words are the method and its string argument, as in 关卡1
            // Play 3.
            GameObject go = w.Length > 1 ? GameObject.Find(string.Join(" ", w[..^1])) : null;
            if (go != null) go.SendMessage(w[^1]);
            else if (w.Length > 2 && (go = GameObject.Find(string.Join(" ", w[..^2]))) != null) go.SendMessage(w[^2], w[^1]);
            else { Engine.Print("[player] nothing named " + s); return; }
            // One frame runs only after a message was sent.
            Engine.Step();
        }

        static void Show(string name)
        {
            // GameObject.Find misses inactive objects, so the engine's full object list is
            // searched by name as a fallback.
            GameObject go = GameObject.Find(name) ?? Engine.Objects().Find(o => o.name == name);
            if (go == null) { Engine.Print("[show] nothing named " + name); return; }
            Text text = go.GetComponent<Text>();
            SpriteRenderer look = go.GetComponent<SpriteRenderer>();
            Engine.Print("[show] " + name + ": " + (go.activeInHierarchy ? "active" : "inactive") + " at " + (Vector2)go.transform.position
                + (text != null ? " text " + text.text : "") + (look != null ? " colour " + look.color : ""));
        }
    }
}
