// Stand-in for the Unity player's loop, the host that loads the game's scripts: the build list, the screen, frames,
// the mouse and the keys, and the last frame's drawn list.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static string pending;
        internal static float time;
        internal static Vector2 mouse = new Vector2(-1, -1);
        internal static bool click;
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static GUITexture hover;

        public static IReadOnlyList<GameObject> Objects => objects;
        public static List<string> Drawn { get; } = new List<string>();
        public static string Scene => scenes[Application.loadedLevel].name;

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        public static void SetScreen(int width, int height) { Screen.width = width; Screen.height = height; }

        /// <summary>Replaces the scene's objects with the named scene's; statics keep their values.</summary>
        public static bool Load(string name)
        {
            int index = scenes.FindIndex(scene => scene.name == name);
            if (index < 0) return false;
            objects.Clear();
            invokes.Clear();
            touching.Clear();
            hover = null;
            Application.loadedLevel = index;
            scenes[index].build();
            return true;
        }

        /// <summary>Mouse positions are pixels from the top-left, as seen.</summary>
        public static void Move(float x, float y) => mouse = new Vector2(x, y);

        public static void Click(float x, float y) { Move(x, y); click = true; }

        /// <summary>The key reads as down in the next frame.</summary>
        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            time += Time.deltaTime;
            Input.down.UnionWith(pressed);
            pressed.Clear();
            Each("Start");
            Mouse();
            Each("Update");
            foreach (var invoke in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(invoke);
                Call(invoke.script, invoke.method);
            }
            Overlaps();
            Drawn.Clear();
            Each("OnGUI");
            Input.down.Clear();
            click = false;
            var scene = pending;
            pending = null;
            if (scene != null) Load(scene);
        }

        /// <summary>The on-screen rect of a GUI texture, in pixels from the top-left.</summary>
        public static Rect ScreenRect(GUITexture texture)
        {
            var position = texture.transform.position;
            var inset = texture.pixelInset;
            return new Rect(position.x * Screen.width + inset.x,
                Screen.height - (position.y * Screen.height + inset.y + inset.height), inset.width, inset.height);
        }

        internal static bool Inside(Rect rect, Vector2 point) =>
            point.x >= rect.x && point.x < rect.x + rect.width && point.y >= rect.y && point.y < rect.y + rect.height;

        /// <summary>Start runs once on each new script of an active object; the other messages only after it.</summary>
        static void Each(string method)
        {
            foreach (var script in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!script.enabled || !script.gameObject.activeInHierarchy || script.started != (method != "Start")) continue;
                script.started = true;
                Call(script, method);
            }
        }

        /// <summary>The topmost enabled GUI texture under the mouse gets enter and exit, and on a click down then up.</summary>
        static void Mouse()
        {
            var top = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<GUITexture>())
                .Where(t => t != null && t.enabled && Inside(ScreenRect(t), mouse))
                .OrderBy(t => t.transform.position.z).LastOrDefault();
            if (top != hover)
            {
                hover?.gameObject.SendMessage("OnMouseExit");
                hover = top;
                top?.gameObject.SendMessage("OnMouseEnter");
            }
            if (!click || top == null) return;
            top.gameObject.SendMessage("OnMouseDown");
            top.gameObject.SendMessage("OnMouseUp");
        }

        /// <summary>Two enabled colliders that begin to overlap: a trigger enter when either is a trigger, else a collision.</summary>
        static void Overlaps()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if (!a.enabled || !b.enabled || a.gameObject == b.gameObject
                        || (a.transform.position - b.transform.position).magnitude >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            touching = now;
        }

        static void Enter(Collider self, Collider other)
        {
            if (self.isTrigger || other.isTrigger) self.gameObject.SendMessage("OnTriggerEnter", other);
            else self.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject });
        }

        /// <summary>As in Unity, an exception in a script is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour script, string method, object value = null)
        {
            var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { found?.Invoke(script, found.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Debug.Log(e.InnerException); }
        }
    }
}
