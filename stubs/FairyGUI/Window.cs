// Stand-in for FairyGUI's Window and GRoot (the UI root): a window shows and hides with FairyGUI's
// callback order; GRoot keeps the design size set by SetContentScaleFactor.
using UnityEngine;

namespace FairyGUI
{
    public class Window : GComponent
    {
        bool inited;

        public GComponent contentPane { get; set; }
        public bool isShowing { get; private set; }

        // The first Show runs OnInit; every Show of a hidden window then runs DoShowAnimation (OnShown).
        public void Show()
        {
            if (isShowing) return;
            isShowing = true;
            GRoot.inst.children.Add(this); // a showing window is a child of the UI root, as FairyGUI's ShowWindow does
            if (!inited)
            {
                inited = true;
                OnInit();
            }
            DoShowAnimation();
        }

        public void Hide()
        {
            if (isShowing) DoHideAnimation();
        }

        public void HideImmediately()
        {
            if (!isShowing) return;
            isShowing = false;
            GRoot.inst.children.Remove(this);
            OnHide();
        }

        protected virtual void OnInit() { }
        protected virtual void OnShown() { }
        protected virtual void OnHide() { }
        protected virtual void DoShowAnimation() => OnShown();
        protected virtual void DoHideAnimation() => HideImmediately();

        public override void Dispose()
        {
            if (isDisposed) return;
            HideImmediately();
            contentPane?.Dispose();
            base.Dispose();
        }
    }

    public class GRoot : GComponent
    {
        static GRoot _inst;

        static GRoot() { FairyHooks.Ensure(); }

        GRoot() { SetSize(Screen.width, Screen.height); }

        public static GRoot inst => _inst ?? (_inst = new GRoot());

        public float soundVolume { get; set; } = 1;

        // MatchHeight: the root is designResolutionY high and as wide as the screen's aspect gives.
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode)
        {
            float factor = Screen.height > 0 ? (float)Screen.height / designResolutionY : 1;
            SetSize(Screen.width > 0 ? Screen.width / factor : designResolutionX, designResolutionY);
        }

        internal static void ResetInst() => _inst = null;
    }

    public class UIContentScaler
    {
        public enum ScreenMatchMode { MatchHeight }
    }
}
