/*
 * Drives the game from text commands. Start resets the engine and loads a scene, and Run parses
 * one line and sends it to Tap, Hold, Drag, Wait or Show. Each action is delivered inside
 * Engine.Frame calls, so the game advances one frame at a time around it. Objects are found by
 * walking only active hierarchies from Engine.Roots, using slash-joined paths. Show and Bgm report
 * the current state as text, reading SoundManager's private BGM source by reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Player
{
    /// <summary>
    /// The player's commands: tap, hold, drag … onto …, wait, show. Each returns null or the text to
    /// print (an error is a short line and the game goes on).
    /// </summary>
    public static class Session
    {
        /// <summary>Resets the engine, points PlayerPrefs at dataPath and loads the scene.</summary>
        public static void Start(string dataPath, string scene = "Title")
        {
            // The order matters: the engine is reset before the data path is set, scenes are
            // registered before the load that looks them up, and one frame runs so the loaded
            // scene starts before the first command.
            Engine.Reset();
            Application.persistentDataPath = dataPath;
            Scenes.Register();
            Engine.Load(scene);
            Engine.Frame();
        }

        public static void Quit()
        {
            // ToList takes a snapshot of the roots, so the loop walks a fixed set while the
            // OnApplicationQuit handlers run.
            foreach (Transform root in Engine.Roots.ToList())
                foreach (MonoBehaviour m in root.GetComponentsInChildren<MonoBehaviour>()) Engine.Call(m, "OnApplicationQuit", null);
        }

        public static string Run(string line)
        {
            // Splitting drops empty entries, so repeated spaces are ignored; for example "tap  Up"
            // gives two words.
            string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) return null;
            switch (w[0])
            {
                case "tap" when w.Length == 2: return Tap(w[1]);
                // An unparsable or negative time makes the guard fail and falls through to the
                // unknown-command reply; for example "hold X abc" reports unknown command.
                case "hold" when w.Length == 3 && Seconds(w[2]) >= 0: return Hold(w[1], Seconds(w[2]));
                case "drag" when w.Length == 4 && w[2] == "onto": return Drag(w[1], w[3]);
                case "wait" when w.Length == 2 && Seconds(w[1]) >= 0: Wait(Seconds(w[1])); return null;
                case "show" when w.Length == 1: return Show();
                default: return $"unknown command: {line.Trim()}";
            }
        }

        /// <summary>
        /// Parsing uses the invariant culture, so "0.5" reads the same in any locale. A parse
        /// failure returns -1, which the callers treat as invalid.
        /// </summary>
        static float Seconds(string s) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : -1;

        public static void Wait(float seconds)
        {
            // The wait is rounded to whole frames. If FrameTime were 0.02, then 1.5 seconds would
            // give 75 frames. Any wait under half a frame runs none.
            for (int i = (int)Math.Round(seconds / Engine.FrameTime); i > 0; i--) Engine.Frame();
        }

        /// <summary>The first active object with that name, depth first; "A/B" names B under A.</summary>
        public static GameObject Find(string name) =>
            Engine.Roots.ToList().SelectMany(r => Walk(r.gameObject, r.gameObject.name)).FirstOrDefault(p => Matches(p.path, name)).go;

        /// <summary>
        /// The slash prefix keeps names whole. "A/B" matches the path "Root/A/B", but "B" does not
        /// match "Root/AB".
        /// </summary>
        static bool Matches(string path, string name) => path == name || path.EndsWith("/" + name);

        static IEnumerable<(GameObject go, string path)> Walk(GameObject g, string path)
        {
            // An object with activeSelf false ends the walk there, so nothing under an inactive
            // object can be found, even if its own flag is set.
            if (!g.activeSelf) yield break;
            yield return (g, path);
            foreach (Transform c in Children(g))
                foreach (var d in Walk(c.gameObject, path + "/" + c.gameObject.name)) yield return d;
        }

        /// <summary>
        /// The child list is copied so the walk is not disturbed if handlers reparent children
        /// during later frames.
        /// </summary>
        static IEnumerable<Transform> Children(GameObject g) => Enumerable.Range(0, g.transform.childCount).Select(g.transform.GetChild).ToList();

        public static string Tap(string name)
        {
            GameObject go = Find(name);
            if (go == null) return $"no active object named {name}";
            Button button = go.GetComponent<Button>();
            bool can = button != null && button.enabled && button.interactable;
            // A frame runs even when the tap is refused, so every tap command advances time by one
            // frame.
            Engine.Frame(can ? button.onClick.Invoke : (Action)null, true);
            return can ? null : $"{name} cannot be tapped now";
        }

        public static string Hold(string name, float seconds)
        {
            GameObject go = Find(name);
            if (go == null) return $"no active object named {name}";
            // Down and up are sent in separate frames with the wait between them. The up handlers
            // are looked up again at release, so they reflect the components present then.
            var handlers = go.GetComponents<IPointerDownHandler>();
            if (handlers.Length == 0) return $"{name} cannot be held";
            var data = new PointerEventData { position = go.transform.position };
            Engine.Frame(() => { foreach (var h in handlers) h.OnPointerDown(data); }, true);
            Wait(seconds);
            Engine.Frame(() => { foreach (var h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data); });
            return null;
        }

        /// <summary>Begin, several drag frames along the way to the target, a frame on it, drop, end.</summary>
        public static string Drag(string name, string targetName)
        {
            GameObject go = Find(name), target = Find(targetName);
            if (go == null) return $"no active object named {name}";
            if (target == null) return $"no active object named {targetName}";
            // The object counts as draggable if it has either a drag or an end-drag handler, so a
            // slot with only OnEndDrag qualifies.
            if (!go.GetComponents<IDragHandler>().Any() && !go.GetComponents<IEndDragHandler>().Any()) return $"{name} cannot be dragged";
            Vector2 from = go.transform.position, to = target.transform.position;
            var data = new PointerEventData { position = from, pointerDrag = go };
            Engine.Frame(() => { foreach (var h in go.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(data); }, true);
            // With 6 steps the pointer moves 1/6 of the way per frame, so the sixth drag frame
            // puts it exactly on the target.
            const int steps = 6;
            for (int i = 1; i <= steps; i++)
            {
                data.position = Vector2.Lerp(from, to, i / (float)steps);
                Engine.Frame(() => { foreach (var h in go.GetComponents<IDragHandler>()) h.OnDrag(data); });
            }
            // This empty frame lets the game react to the pointer resting on the target before the
            // drop.
            Engine.Frame();
            Engine.Frame(() =>
            {
                // The drop reaches the target only if it is still active in its hierarchy.
                // End-drag always runs, so the dragged object can restore itself either way.
                if (target.activeInHierarchy) foreach (var h in target.GetComponents<IDropHandler>()) h.OnDrop(data);
                foreach (var h in go.GetComponents<IEndDragHandler>()) h.OnEndDrag(data);
            });
            return null;
        }

        /// <summary>Scene, timeScale, playing BGM, then every active object with what it shows, where and at what scale.</summary>
        public static string Show()
        {
            var s = new StringBuilder();
            s.AppendLine($"scene: {SceneManager.GetActiveScene().name} | timeScale: {Time.timeScale} | BGM: {Bgm() ?? "-"}");
            foreach (Transform root in Engine.Roots.ToList()) Describe(root.gameObject, 0, s);
            // TrimEnd removes the newline left after the last described object.
            return s.ToString().TrimEnd();
        }

        /// <summary>The clip SoundManager's BGM source is playing, or null.</summary>
        public static string Bgm()
        {
            SoundManager sound = UnityEngine.Object.FindObjectOfType<SoundManager>();
            // The field is read by name, so this relies on SoundManager keeping a private instance
            // field called _audioPlayerBGM.
            var source = sound == null ? null : typeof(SoundManager).GetField("_audioPlayerBGM", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sound) as AudioSource;
            return source != null && source.isPlaying ? source.clip.name : null;
        }

        static void Describe(GameObject g, int depth, StringBuilder s)
        {
            if (!g.activeSelf) return;
            var parts = new List<string>();
            Text text = g.GetComponent<Text>();
            if (text != null && text.text.Length > 0) parts.Add($"\"{text.text.Replace("\n", "\\n")}\"");
            RawImage raw = g.GetComponent<RawImage>();
            if (raw != null && raw.texture != null) parts.Add($"texture: {raw.texture.name}");
            Graphic graphic = g.GetComponent<Graphic>();
            // Zero alpha shows only as transparent. Otherwise any colour channel below 1 marks the
            // object as dimmed; for example colour (1, 0.5, 1, 1) is reported as dimmed.
            if (graphic != null && graphic.color.a <= 0) parts.Add("(transparent)");
            else if (graphic != null && Math.Min(graphic.color.r, Math.Min(graphic.color.g, graphic.color.b)) < 1) parts.Add("(dimmed)");
            Button b = g.GetComponent<Button>();
            if (b != null && b.enabled && b.interactable) parts.Add("[tap]");
            if (g.GetComponents<IPointerDownHandler>().Any()) parts.Add("[hold]");
            if (g.GetComponents<IDragHandler>().Any()) parts.Add("[drag]");
            Vector3 at = g.transform.localPosition;
            // Positions print with at most one decimal, so (40, -90) shows as @(40, -90) and 12.34
            // as 12.3. The origin is omitted.
            if (at.x != 0 || at.y != 0) parts.Add($"@({at.x:0.#}, {at.y:0.#})");
            Vector3 size = g.transform.localScale;
            if (size.x != 1 || size.y != 1) parts.Add($"scale({size.x:0.##}, {size.y:0.##})");
            // Each depth level indents two spaces, so the printed text mirrors the hierarchy.
            s.Append(' ', depth * 2).Append(g.name);
            if (parts.Count > 0) s.Append("  ").Append(string.Join(" ", parts));
            s.AppendLine();
            foreach (Transform c in Children(g)) Describe(c.gameObject, depth + 1, s);
        }
    }
}
