// Stand-in for FairyGUI's UIPackage, UIConfig and FontManager. UI packages are art: here each is a blank
// placeholder defined in src/Resources/FairyGUI/packages.txt, one line per entry: `<kind> <path> [arg]`,
// kind = package | component | button | text (objects, nested by path) | transition (arg: seconds,
// default 0.5) | controller (arg: comma-separated page names), e.g. `text UI_Tip/ComMain/LabelTip`.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;
using FairyGUI.Utils;
using UnityEngine;

namespace FairyGUI
{
    public class UIPackage
    {
        class Def
        {
            public string kind, name, path, arg;
            public readonly List<Def> children = new List<Def>();
        }

        static Dictionary<string, Def> definitions; // package name -> placeholder definition
        static readonly Dictionary<string, UIPackage> packages = new Dictionary<string, UIPackage>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>(); // object path -> text

        readonly Def def;

        static UIPackage() { FairyHooks.Ensure(); }

        UIPackage(Def def) { this.def = def; }

        // The package name is the last part of the path, e.g. "Star/UI/UI_Tip" adds UI_Tip.
        public static UIPackage AddPackage(string assetPath)
        {
            // This stub names the package after the last path segment. FairyGUI takes the name
            // stored inside the package file and finds packages by that name or by id.
            string name = assetPath.Substring(assetPath.LastIndexOf('/') + 1);
            if (packages.TryGetValue(name, out UIPackage pkg)) return pkg;
            if (!Definitions().TryGetValue(name, out Def def))
                throw new Exception("FairyGUI: Cannot load ui package in '" + assetPath + "'");
            return packages[name] = new UIPackage(def);
        }

        public static void RemovePackage(string packageIdOrName)
        {
            if (!packages.Remove(packageIdOrName))
                throw new Exception("FairyGUI: invalid package name or id: " + packageIdOrName);
        }

        // A new object each call; null (and an error logged) when the package isn't added or lacks the object.
        public static GObject CreateObject(string pkgName, string resName)
        {
            if (!packages.TryGetValue(pkgName, out UIPackage pkg))
            {
                Debug.LogError("FairyGUI: package not found - " + pkgName);
                return null;
            }
            Def item = pkg.def.children.Find(d => d.name == resName);
            if (item == null)
            {
                Debug.LogError("FairyGUI: resource not found - " + resName + " in " + pkgName);
                return null;
            }
            return Build(item);
        }

        // Texts for objects created afterwards: <resources><string name="UI_Setting/ComMain/BtnMainMenu">...</string></resources>.
        public static void SetStringsSource(XML source)
        {
            // Keys here are object paths. FairyGUI's own strings files key each text by package,
            // item and element ids.
            strings.Clear();
            foreach (XElement e in source.root.Elements("string"))
                strings[(string)e.Attribute("name")] = e.Value;
        }

        static GObject Build(Def d)
        {
            GObject obj = d.kind == "text" ? new GTextField() : d.kind == "button" ? new GButton() : new GComponent();
            obj.name = d.name;
            if (strings.TryGetValue(d.path, out string text))
            {
                if (obj is GTextField field) field.text = text;
                if (obj is GButton button) button.title = text;
            }
            if (obj is GComponent com)
            {
                foreach (Def c in d.children)
                {
                    if (c.kind == "transition") com.transitions.Add(new Transition(c.name, c.arg == null ? 0.5f : float.Parse(c.arg, CultureInfo.InvariantCulture)));
                    else if (c.kind == "controller") com.controllers.Add(new Controller(c.name, c.arg.Split(',')));
                    else com.children.Add(Build(c));
                }
            }
            return obj;
        }

        static Dictionary<string, Def> Definitions()
        {
            if (definitions != null) return definitions;
            TextAsset file = Resources.Load<TextAsset>("FairyGUI/packages");
            if (file == null) throw new Exception("FairyGUI: no placeholder package definitions (Resources/FairyGUI/packages.txt)");
            definitions = new Dictionary<string, Def>();
            var byPath = new Dictionary<string, Def>();
            foreach (string raw in file.text.Split('\n'))
            {
                int hash = raw.IndexOf('#');
                string[] parts = (hash < 0 ? raw : raw.Substring(0, hash)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2) continue;
                string path = parts[1];
                int slash = path.LastIndexOf('/');
                var d = new Def { kind = parts[0], path = path, name = path.Substring(slash + 1), arg = parts.Length > 2 ? parts[2] : null };
                if (slash < 0) definitions[d.name] = d;
                else if (byPath.TryGetValue(path.Substring(0, slash), out Def parent)) parent.children.Add(d);
                else throw new FormatException("FairyGUI placeholder packages: no parent for " + path);
                byPath[path] = d;
            }
            return definitions;
        }

        internal static void ResetAll()
        {
            definitions = null;
            packages.Clear();
            strings.Clear();
        }
    }

    public class UIConfig
    {
        public static string defaultFont = string.Empty;
        public static AudioClip buttonSound;

        static UIConfig() { FairyHooks.Ensure(); }
    }

    public class BaseFont
    {
        public string name;
    }

    public static class FontManager
    {
        static readonly Dictionary<string, BaseFont> fonts = new Dictionary<string, BaseFont>();

        static FontManager() { FairyHooks.Ensure(); }

        public static void RegisterFont(BaseFont font, string alias)
        {
            fonts[font.name] = font;
            if (alias != null) fonts[alias] = font;
        }

        // A font not registered yet is made (as a dynamic font of that name) and registered.
        public static BaseFont GetFont(string name)
        {
            if (!fonts.TryGetValue(name, out BaseFont font)) fonts[name] = font = new BaseFont { name = name };
            return font;
        }

        internal static void ResetAll() => fonts.Clear();
    }

    // Clears FairyGUI's static state when the engine resets and ticks transitions each frame.
    static class FairyHooks
    {
        static FairyHooks()
        {
            EngineHost.Updating += () => Transition.Tick(Time.deltaTime);
            EngineHost.Resetting += () =>
            {
                UIPackage.ResetAll();
                GRoot.ResetInst();
                FontManager.ResetAll();
                Transition.StopAll();
                UIConfig.defaultFont = string.Empty;
                UIConfig.buttonSound = null;
            };
        }

        internal static void Ensure() { }
    }
}
