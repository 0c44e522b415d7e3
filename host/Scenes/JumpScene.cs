// Scene "JumpNew": the jump game (MiniGamesJump.GameMgr) with what it looks up or binds: the player
// under PlayerRoot, Env/Plane, TrailRoot/Trail, StageShadowRoot, the camera, the labels, the sound
// toggle, the exit button, the coin tip and the play-again panel with both revive buttons.
// UI Graphics stay unsized, so a touch at the screen centre is not over the UI.
using System.Reflection;
using MiniGamesJump;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes.Layout;

namespace Host.Scenes
{
    public static class JumpScene
    {
        public static void Build()
        {
            // The player first, as child 0 of its root (the revive buttons reset GetChild(0)).
            var playerRoot = Obj("PlayerRoot").transform;
            var player = Add<JumpPlayer>("Player", playerRoot);
            player.gameObject.AddComponent<Rigidbody>();

            var cam = Add<Camera>("Main Camera");
            cam.tag = "MainCamera";
            cam.transform.position = new Vector3(-1.5f, 2.2f, -2f); // where GameMgr starts the camera
            var plane = Obj("Plane", Obj("Env").transform).AddComponent<MeshRenderer>();
            plane.sharedMaterial = new Material(Shader.Find("Standard"));
            Obj("Trail", Obj("TrailRoot").transform);
            Obj("StageShadowRoot").AddComponent<JumpPoolShadow>();

            var mgr = Obj("GameMgr").AddComponent<MiniGamesJump.GameMgr>();
            mgr.Player = player;
            mgr.TransCamera = cam.transform;
            mgr.AudioArriveCenter = Add<AudioSource>("AudioArriveCenter", mgr.transform);
            mgr.AudioStageDown = Add<AudioSource>("AudioStageDown", mgr.transform);
            mgr.AudioMusic = Add<AudioSource>("AudioMusic", mgr.transform);

            var canvas = Obj("Canvas").transform;
            mgr.LabelTotalScore = Label("LabelTotalScore", canvas, "0");
            mgr.LabelScore = Label("LabelScore", canvas);
            mgr.LabelJumpInfo = Label("LabelJumpInfo", canvas);
            mgr.SoundToggle = Tgl("SoundToggle", canvas);
            mgr.ExitBtn = Btn("ExitBtn", canvas);
            var panel = PlayAgainPanel(canvas, playerRoot);
            typeof(MiniGamesJump.GameMgr).GetField("GoUIPlayAgain", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(mgr, panel);
            mgr.tipUI = TipDialog(canvas); // GameMgr.Awake hides it; the paid revive shows it
        }

        static GameObject PlayAgainPanel(Transform parent, Transform playerRoot)
        {
            var go = Obj("UIPlayAgain", parent); // GameMgr.Start hides it until a round ends
            var t = go.transform;
            Btn("ButtonPlayAgain", t, "再玩一次");
            Btn("ButtonHome", t, "主页");
            Obj("GoScoreCurrent", t);
            Obj("GoHighScore", t);
            Label("TextScore", t);
            Label("TextHighScore", t);
            Label("TextOverHead", t);
            Label("TextTips", t);

            var paid = Btn("ButtonRelive", t).gameObject.AddComponent<JumpNew_ButtonRelive>();
            paid.uiPlayerAgainPanel = t;
            paid.playerParent = playerRoot;
            paid.textContent = Label("TextContent", paid.transform);
            paid.textCoins = Label("TextCoins", paid.transform);

            var free = Btn("ButtonFreeRevive", t).gameObject.AddComponent<JumpNew_ButtonFreeRevive>();
            free.uiPlayerAgainPanel = t;
            free.playerParent = playerRoot;
            free.textContent = Label("TextContent", free.transform, "免费复活");
            // The spinner sits in the ad badge: hiding the badge (a video is ready, or the revive is used) stops its polling.
            (free.imageLoadAd, free.imageLoading) = Spinner(free.transform);
            return go;
        }
    }
}
