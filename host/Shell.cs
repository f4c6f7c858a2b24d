// The host's commands: wait, press, buttons, click, drag, key, list, show, prefs and quit.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Wraps the engine for a text session. The constructor starts the game, and Execute runs one
    /// command line at a time. Commands that act on the game call Engine.Frame, so their effects
    /// show before the next command.
    /// </summary>
    public class Shell
    {
        readonly TextWriter output;
        bool quit;

        public Shell(TextWriter output, string prefsFile = null)
        {
            this.output = output;
            // The invariant culture makes numbers print and parse with a dot, whatever the
            // machine's locale.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            // The engine is reset before the output, prefs and scenes are set up. Scenes are
            // registered before scene 0 is loaded; Register adds Splash first.
            Engine.Reset();
            Engine.Output = output;
            PlayerPrefs.UseFile(prefsFile);
            Scenes.Register();
            Engine.LoadSceneNow(0);
        }

        public bool Ended => quit || Application.QuitRequested;

        public void Execute(string line)
        {
            // Words are split on spaces and tabs, with empty entries dropped. The command is
            // matched ignoring case, and the second word, if any, is its argument.
            string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return;
            string arg = words.Length > 1 ? words[1] : null;
            switch (words[0].ToLowerInvariant())
            {
                case "wait":
                    if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) { output.WriteLine("wait takes seconds"); return; }
                    // Runs round(s / frame length) frames and stops early if the session ends.
                    // With 0.02-second frames, for example, wait 1 runs 50. A negative value, or
                    // one under half a frame, runs none.
                    for (int f = (int)Math.Round(s / Time.FrameLength); f > 0 && !Ended; f--) Engine.Frame();
                    break;
                case "press": Press(arg); break;
                case "buttons":
                    foreach (Button b in Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Button>()).Where(b => b != null))
                        output.WriteLine(b.name + (b.interactable ? string.Empty : " (not interactable)"));
                    break;
                case "click": Click(arg); break;
                case "drag": Drag(arg, words.Length > 2 ? words[2] : null); break;
                case "key":
                    if (!Enum.TryParse(arg, true, out KeyCode key)) { output.WriteLine("no key " + arg); return; }
                    Input.PressKey(key);
                    Engine.Frame();
                    break;
                case "list":
                    foreach (GameObject g in Engine.SceneObjects().Where(g => g.activeInHierarchy))
                        output.WriteLine(new string(' ', 2 * Engine.Depth(g)) + g.name + Describe(g));
                    break;
                case "show": Show(arg); break;
                case "prefs":
                    foreach (var kv in PlayerPrefs.All) output.WriteLine(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
                    break;
                case "quit": quit = true; break;
                default: output.WriteLine("unknown command " + words[0] + " (wait, press, buttons, click, drag, key, list, show, prefs, quit)"); break;
            }
        }

        /// <summary>An object's name, or a path Parent/Child; the first active match in scene order.</summary>
        public static GameObject Find(string path, bool activeOnly = true)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Split('/');
            var all = Engine.SceneObjects().Where(g => Matches(g, parts)).ToList();
            return all.FirstOrDefault(g => g.activeInHierarchy) ?? (activeOnly ? null : all.FirstOrDefault());
        }

        static bool Matches(GameObject g, string[] parts)
        {
            // Walks from the last part upward. For ExitPopup/ExitPanel/Yes, g must be Yes, its
            // parent ExitPanel and its grandparent ExitPopup. Running out of parents before the
            // parts end counts as a mismatch.
            for (int i = parts.Length - 1; i >= 0; i--)
            {
                if (g == null || g.name != parts[i]) return false;
                g = g.transform.parent == null ? null : g.transform.parent.gameObject;
            }
            return true;
        }

        GameObject Need(string name)
        {
            GameObject g = Find(name);
            if (g == null) output.WriteLine("nothing active is named " + name);
            return g;
        }

        void Press(string name)
        {
            GameObject g = Need(name);
            if (g == null) return;
            Button b = g.GetComponent<Button>();
            // A disabled or non-interactable button is refused, as a real press would not reach
            // it.
            if (b == null || !b.enabled) { output.WriteLine(name + " is not a button"); return; }
            if (!b.interactable) { output.WriteLine(name + " is not interactable"); return; }
            // An exception from a listener is reported instead of ending the session, and the
            // frame still runs.
            try { b.onClick.Invoke(); }
            catch (Exception e) { Engine.Report(e, "button " + name); }
            Engine.Frame();
        }

        GameObject Touchable(string name)
        {
            GameObject g = Need(name);
            // Click and Drag deliver mouse messages, so they need an enabled 2D collider on the
            // object.
            if (g != null && (g.GetComponent<Collider2D>() == null || !g.GetComponent<Collider2D>().enabled))
            {
                output.WriteLine(name + " takes no touch");
                return null;
            }
            return g;
        }

        /// <summary>
        /// Without a main camera, every object maps to the screen origin.
        /// </summary>
        static Vector3 ScreenPoint(GameObject g) => Camera.main != null ? Camera.main.WorldToScreenPoint(g.transform.position) : Vector3.zero;

        void Click(string name)
        {
            GameObject g = Touchable(name);
            if (g == null) return;
            // The mouse is placed on the object's screen point before the button goes down, so
            // handlers that read Input.mousePosition see it over the object. Down and up both
            // happen before the single frame.
            Input.mousePosition = ScreenPoint(g);
            Input.SetMouseButton(0, true);
            Engine.Mouse(g, "OnMouseDown");
            Input.SetMouseButton(0, false);
            Engine.Mouse(g, "OnMouseUp");
            Engine.Frame();
        }

        void Drag(string name, string targetName)
        {
            // The target is looked up only when the dragged object was found, so a missing source
            // prints a single message.
            GameObject g = Touchable(name), target = g == null ? null : Need(targetName);
            if (target == null) return;
            Vector3 from = ScreenPoint(g), to = ScreenPoint(target);
            Input.mousePosition = from;
            Input.SetMouseButton(0, true);
            Engine.Mouse(g, "OnMouseDown");
            // The drag spans about half a second of frames. Step f of n moves f/n of the way, so
            // the last step lands exactly on the target, with z set to 0.
            int frames = (int)Math.Round(0.5f / Time.FrameLength);
            for (int f = 1; f <= frames; f++)
            {
                Vector3 p = Vector3.Lerp(from, to, (float)f / frames);
                Input.mousePosition = new Vector3(p.x, p.y, 0);
                Engine.Mouse(g, "OnMouseDrag");
                Engine.Frame();
            }
            Input.SetMouseButton(0, false);
            Engine.Mouse(g, "OnMouseUp");
            Engine.Frame();
        }

        static string Describe(GameObject g)
        {
            string s = string.Empty;
            if (g.GetComponent<TextMesh>() is TextMesh tm) s += " \"" + tm.text.Replace("\n", "\\n") + "\"";
            if (g.GetComponent<Text>() is Text t) s += " \"" + t.text.Replace("\n", "\\n") + "\"";
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sr && sr.sprite != null) s += " [" + sr.sprite.name + "]";
            if (g.GetComponent<Image>() is Image im && im.sprite != null) s += " [" + im.sprite.name + "]";
            return s;
        }

        void Show(string name)
        {
            // Unlike the other commands, show also finds inactive objects. It reports whether an
            // object is off itself or only because a parent is off.
            GameObject g = Find(name, false);
            if (g == null) { output.WriteLine("nothing is named " + name); return; }
            Transform t = g.transform;
            output.WriteLine(g.name + (g.activeInHierarchy ? " active" : g.activeSelf ? " inactive (parent off)" : " inactive") + Describe(g));
            output.WriteLine("  local position " + t.localPosition + ", scale " + t.localScale + ", rotation " + t.localRotation.eulerAngles);
            if (g.GetComponent<Image>() is Image im) output.WriteLine("  image " + (im.enabled ? "on" : "off") + ", fill " + im.fillAmount.ToString("0.00") + ", alpha " + im.canvasRenderer.GetAlpha().ToString("0.00"));
            if (g.GetComponent<Button>() is Button b) output.WriteLine("  button" + (b.interactable ? string.Empty : " (not interactable)"));
            foreach (Transform c in t) output.WriteLine("  - " + c.gameObject.name + (c.gameObject.activeSelf ? string.Empty : " (inactive)") + Describe(c.gameObject));
        }
    }
}
