// A player's typed input, fed to the engine stand-in: click, touch, key, wait, show, quit.
using System;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Turns one typed line into player input for the engine host. Each action that changes the
    /// scene then runs a couple of frames through Wait, so its effects show before the next command
    /// is read. RealTime is the only state shared between calls.
    /// </summary>
    public static class Commands
    {
        /// <summary>The start paces frames in real time; tests run them at once.</summary>
        public static bool RealTime;

        /// <summary>Runs one command; false on quit.</summary>
        public static bool Run(string line)
        {
            // An empty line is ignored and still returns true, so the caller keeps reading.
            // Program passes lines already trimmed, so a line of spaces also lands here.
            if (line.Length == 0) return true;
            // Splits at the first space only, so the argument keeps its inner spaces. For example,
            // "show A/CoinScrollView (2)" gives the verb "show" and the path "A/CoinScrollView
            // (2)".
            string[] parts = line.Split(new[] { ' ' }, 2);
            string arg = parts.Length > 1 ? parts[1].Trim() : "";
            Console.WriteLine("> " + line);
            switch (parts[0])
            {
                case "click": Click(arg); break;
                case "touch":
                    // Presses at the screen centre, holds for the given seconds, then releases. If
                    // the seconds are unparseable they become 0, so the press and release happen
                    // with no frame between them.
                    EngineHost.TouchDown(new Vector2(Screen.width / 2f, Screen.height / 2f));
                    Wait(ParseSeconds(arg));
                    EngineHost.TouchUp();
                    // Two frames after the release let the game react before the next command.
                    Wait(Program.FrameTime * 2);
                    break;
                case "key":
                    if (arg == "escape") { EngineHost.PressKey(KeyCode.Escape); Wait(Program.FrameTime * 2); }
                    else Console.WriteLine("unknown key: " + arg);
                    break;
                case "wait": Wait(ParseSeconds(arg)); break;
                case "show": Show(arg); break;
                // False tells Program's loop to stop reading and print "quit".
                case "quit": return false;
                // Any unknown verb, including a misspelt one, prints the usage line and returns
                // true.
                default: Console.WriteLine("commands: click <path> | touch <seconds> | key escape | wait <seconds> | show [path] | quit"); break;
            }
            return true;
        }

        static float ParseSeconds(string s)
        {
            // Uses the invariant culture so "0.5" parses the same in every locale. Empty or
            // invalid text gives 0, which makes Wait run no frames.
            return float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f) ? f : 0f;
        }

        /// <summary>Runs frames at about 30 a second for that long.</summary>
        public static void Wait(float seconds)
        {
            // Adds FrameTime per step until the total reaches the given seconds. One second is
            // about 30 steps, although float rounding can add one more. Zero or a negative value
            // runs no steps, and a quit request stops the loop early.
            for (float t = 0; t < seconds && !EngineHost.QuitRequested; t += Program.FrameTime)
            {
                EngineHost.Step(Program.FrameTime);
                // Sleeps one frame's length only in real-time mode. Otherwise the frames run back
                // to back.
                if (RealTime) Thread.Sleep((int)(Program.FrameTime * 1000));
            }
        }

        /// <summary>Clicks the Button or Toggle at that path, as a finger on it would.</summary>
        public static bool Click(string path)
        {
            // The "fgui:" prefix is five characters, so Substring(5) leaves "<window
            // class>/<child>".
            if (path.StartsWith("fgui:")) return ClickWindowChild(path.Substring(5));
            // GameObject.Find skips inactive objects, so a hidden panel reports as missing.
            GameObject go = GameObject.Find(path);
            if (go == null) { Console.WriteLine("no active object at " + path); return false; }
            var toggle = go.GetComponent<Toggle>();
            var button = go.GetComponent<Button>();
            // As Unity's event system does, an exception in a click handler is logged and play goes on.
            try
            {
                // When an object has both components, the Toggle takes precedence. It flips if it
                // is interactable, while a Button must also be enabled. A non-interactable control
                // falls through to "nothing to click" and returns false.
                if (toggle != null && toggle.interactable) toggle.isOn = !toggle.isOn;
                else if (button != null && button.interactable && button.enabled) button.onClick.Invoke();
                else { Console.WriteLine("nothing to click at " + path); return false; }
            }
            catch (Exception e) { Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace); }
            // Runs two frames even when a handler threw, then reports success.
            Wait(Program.FrameTime * 2);
            return true;
        }

        /// <summary>fgui:&lt;window class&gt;/&lt;child&gt;: clicks a child of a showing FairyGUI window (windows aren't GameObjects).</summary>
        static bool ClickWindowChild(string path)
        {
            // With no slash (-1) or a leading slash (0), the test slash > 0 matches no window. The
            // null-conditional chain then skips GetChild, and the "no showing child" message
            // prints.
            int slash = path.IndexOf('/');
            // Matches the window by its runtime class name, not its title. If several match, the
            // first child of GRoot wins.
            var window = Windows().FirstOrDefault(w => slash > 0 && w.GetType().Name == path.Substring(0, slash));
            var child = window?.contentPane?.GetChild(path.Substring(slash + 1));
            if (child == null) { Console.WriteLine("no showing FairyGUI child at " + path); return false; }
            // Calls the click listeners directly, with no interactable or visibility check.
            child.onClick.Call();
            Wait(Program.FrameTime * 2);
            return true;
        }

        /// <summary>
        /// Looks only at GRoot's direct children and keeps those that are Windows.
        /// </summary>
        static System.Collections.Generic.IEnumerable<FairyGUI.Window> Windows() =>
            Enumerable.Range(0, FairyGUI.GRoot.inst.numChildren).Select(FairyGUI.GRoot.inst.GetChildAt).OfType<FairyGUI.Window>();

        /// <summary>Prints the active objects under the path (all roots when empty), with their texts.</summary>
        public static void Show(string path)
        {
            // An empty path lists every active scene root, then one line per FairyGUI window.
            if (path.Length == 0)
            {
                foreach (var root in EngineHost.RootObjects.Where(r => r.activeSelf)) Print(root.transform, 0);
                // Each window line names its visible children. A GButton adds its title, ",
                // selected" when selected, and the selected page of controller c1 when it has one.
                foreach (var w in Windows())
                    Console.WriteLine("fgui:" + w.GetType().Name + " [window] " + string.Join(" ", Enumerable.Range(0, w.contentPane?.numChildren ?? 0).Select(w.contentPane.GetChildAt)
                        .Where(c => c.visible).Select(c => c.name + (c is FairyGUI.GButton b ? "[" + b.title + (b.selected ? ", selected" : "") + (b.GetController("c1") is FairyGUI.Controller p ? ", c1=" + p.selectedPage : "") + "]" : ""))));
                return;
            }
            GameObject go = GameObject.Find(path);
            if (go == null) Console.WriteLine("no active object at " + path);
            else Print(go.transform, 0);
        }

        /// <summary>
        /// Prints one line per object, indented two spaces per depth. A Text adds its quoted text,
        /// a Button adds "[button]" or "[button, off]", and a Toggle adds its state.
        /// </summary>
        static void Print(Transform t, int depth)
        {
            string extra = "";
            var text = t.GetComponent<Text>();
            if (text != null) extra += " \"" + text.text + "\"";
            var button = t.GetComponent<Button>();
            if (button != null) extra += button.interactable ? " [button]" : " [button, off]";
            var toggle = t.GetComponent<Toggle>();
            if (toggle != null) extra += toggle.isOn ? " [toggle on]" : " [toggle off]";
            Console.WriteLine(new string(' ', depth * 2) + t.name + extra);
            // An inactive child is skipped along with its whole subtree, which matches what
            // GameObject.Find can reach.
            foreach (Transform child in t)
                if (child.gameObject.activeSelf) Print(child, depth + 1);
        }
    }
}
