// Stand-in for the phone's ads and billing SDK (an Android activity, reached as
// UnityPlayer.currentActivity): the methods the game calls by name. Ads are loaded by Load* and
// played by Show*; billing answers unpaid unless a test first asks otherwise. Answers go back
// through the listener proxy of each ad type on the next engine frame, after the call returned.
using System.Collections.Generic;
using UnityEngine;

namespace AdsSdk
{
    public class Activity
    {
        static Activity current;
        public static Activity Current { get { return current ??= new Activity(); } }

        static Activity()
        {
            EngineHost.Updating += () => { if (current != null) current.Deliver(); };
            EngineHost.Resetting += () => current = null;
        }

        // Every call the game made, as "name" or "name(arg, arg)".
        public List<string> Calls { get; } = new List<string>();
        public bool BannerShown { get; private set; }

        readonly Dictionary<string, AndroidJavaProxy> listeners = new Dictionary<string, AndroidJavaProxy>();
        readonly HashSet<string> loaded = new HashSet<string>();
        readonly Queue<string[]> answers = new Queue<string[]>();
        bool payNextSucceeds;
        string unconsumedOrder;

        // Test side: the next doPay is paid; an order left unconsumed is reported by GetOrderDetail.
        public void PayNextSucceeds() { payNextSucceeds = true; }
        public void LeaveUnconsumedOrder(string amount, string desc, string title) { unconsumedOrder = amount + "-" + desc + "-" + title; }

        public void CreatePay(AndroidJavaProxy listener) { Keep("Pay", listener); }
        public void CreateBanner(AndroidJavaProxy listener) { Keep("Banner", listener); }
        public void CreateInterstitial(AndroidJavaProxy listener) { Keep("Interstitial", listener); }
        public void CreateVideo(AndroidJavaProxy listener) { Keep("Video", listener); }
        public void CreateFullVideo(AndroidJavaProxy listener) { Keep("FullVideo", listener); }

        public bool IsInterstitialLoaded() { Record("IsInterstitialLoaded"); return loaded.Contains("Interstitial"); }
        public bool IsVideoLoaded() { Record("IsVideoLoaded"); return loaded.Contains("Video"); }
        public bool IsFullVideoLoaded() { Record("IsFullVideoLoaded"); return loaded.Contains("FullVideo"); }

        public void LoadBanner() { Load("Banner"); }
        public void ShowBanner()
        {
            Record("ShowBanner");
            if (loaded.Contains("Banner")) BannerShown = true;
            else Answer("Banner", "Error");
        }
        // Closing a loaded or shown banner reports Close; it must be loaded again.
        public void CloseBanner()
        {
            Record("CloseBanner");
            if (loaded.Remove("Banner") | BannerShown) Answer("Banner", "Close");
            BannerShown = false;
        }

        public void LoadInterstitial() { Load("Interstitial"); }
        public void ShowInterstitial() { Show("Interstitial", "Finished", ""); }
        public void CloseInterstitial() { Record("CloseInterstitial"); }

        public void LoadVideo() { Load("Video"); }
        public void ShowVideo() { Show("Video", "Reward", "true"); }
        public void CloseVideo() { Record("CloseVideo"); }

        public void LoadFullVideo() { Load("FullVideo"); }
        public void ShowFullVideo() { Show("FullVideo", "Finished", ""); }
        public void CloseFullVideo() { Record("CloseFullVideo"); }

        public void doPay(string amount, string desc, string title)
        {
            Record("doPay", amount, desc, title);
            Answer("Pay", payNextSucceeds ? "Sucess" : "Failed");
            payNextSucceeds = false;
        }

        public void GetOrderDetail()
        {
            Record("GetOrderDetail");
            if (unconsumedOrder == null) return;
            Answer("Pay", "CheckPay", unconsumedOrder);
            unconsumedOrder = null;
        }

        public void exitGame() { Record("exitGame"); }
        public void SaveSplash(string value) { Record("SaveSplash", value); }

        void Record(string name, params string[] args) { Calls.Add(args.Length == 0 ? name : name + "(" + string.Join(", ", args) + ")"); }
        void Keep(string adType, AndroidJavaProxy listener) { Record("Create" + adType); listeners[adType] = listener; }
        void Load(string adType) { Record("Load" + adType); loaded.Add(adType); }

        // A loaded ad plays once and reports its end, then needs loading again; an ad not loaded reports an error.
        void Show(string adType, string eventName, string param)
        {
            Record("Show" + adType);
            if (!loaded.Remove(adType)) { Answer(adType, "Error"); return; }
            Answer(adType, eventName, param);
            Answer(adType, "Close");
        }

        void Answer(string adType, string eventName, string param = "") { answers.Enqueue(new[] { adType, eventName, param }); }

        // Answers queued before this frame go out in order; ones they cause wait for the next frame.
        void Deliver()
        {
            for (int n = answers.Count; n > 0; n--)
            {
                var a = answers.Dequeue();
                AndroidJavaProxy listener;
                if (listeners.TryGetValue(a[0], out listener)) listener.Invoke("onListenerEvent", new object[] { a[0], a[1], a[2] });
            }
        }
    }
}
