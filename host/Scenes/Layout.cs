// Small helpers for the scene layouts: objects, UI pieces and blank placeholders for art.
using UnityEngine;
using UnityEngine.UI;

namespace Host.Scenes
{
    public static class Layout
    {
        /// <summary>A new object under the parent (a root when null).</summary>
        public static GameObject Obj(string name, Transform parent = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            if (!active) go.SetActive(false);
            return go;
        }

        public static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component
        {
            return Obj(name, parent, active).AddComponent<T>();
        }

        public static Text Label(string name, Transform parent, string text = "")
        {
            var label = Add<Text>(name, parent);
            label.text = text;
            return label;
        }

        /// <summary>A button with its image and a child "Text" label.</summary>
        public static Button Btn(string name, Transform parent, string text = null, bool active = true)
        {
            var go = Obj(name, parent, active);
            go.AddComponent<Image>();
            var button = go.AddComponent<Button>();
            if (text != null) Label("Text", go.transform, text);
            return button;
        }

        public static Toggle Tgl(string name, Transform parent, bool isOn = false)
        {
            var go = Obj(name, parent);
            go.AddComponent<Image>();
            var toggle = go.AddComponent<Toggle>();
            toggle.isOn = isOn;
            return toggle;
        }

        /// <summary>The shared dialog (TipUI): title, content, positive/negative/confirm buttons.</summary>
        public static Transform TipDialog(Transform parent)
        {
            var go = Obj("TipUI", parent);
            var panel = Obj("Panel", go.transform).transform;
            Label("TextTitle", panel, "提示");
            Label("TextContent", panel, "内容");
            Btn("ButtonPositive", panel, "确定");
            Btn("ButtonNegative", panel, "取消");
            Btn("ButtonConfirm", panel, "确定");
            go.AddComponent<TipUI>();
            return go.transform;
        }

        /// <summary>A free-revive button's ad badge with the loading spinner inside it (hiding the badge stops the spinner).</summary>
        public static (Image, Image) Spinner(Transform button)
        {
            var badge = Add<Image>("ImageLoadAd", button);
            return (badge, Add<Image>("ImageLoading", badge.transform));
        }

        /// <summary>A prefab asset holding one component, as the inspector hands prefabs to scripts.</summary>
        public static T Prefab<T>(string name) where T : Component
        {
            return EngineHost.CreatePrefab(name).AddComponent<T>();
        }
    }
}
