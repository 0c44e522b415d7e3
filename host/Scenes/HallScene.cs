// Scene "Hall": the games hall (GamesBoxHall) with what UIHall, HallUIController, MainUI and the
// sign-in, store, shop, settings, tip and quit panels look up or bind. Art is blank placeholders.
using MiniGamesHall;
using UnityEngine;
using UnityEngine.UI;
using static Host.Scenes.Layout;

namespace Host.Scenes
{
    /// <summary>
    /// Builds the hall under one root, GamesBoxHall. Every button, label and panel that the hall
    /// scripts find by path or by field is placed with its expected name and parent.
    /// </summary>
    public static class HallScene
    {
        public static void Build()
        {
            // UIHall and HallUIController go on first, so their Awake runs before the panels'
            // (UIHall.Awake hides TipUI, StoreUI and SettingUI as the scene had them open).
            var root = Obj("GamesBoxHall");
            var hall = root.AddComponent<UIHall>();
            var hallUI = root.AddComponent<HallUIController>();
            // SignSystem, LoadAdsFinished and Tools share the root with UIHall and
            // HallUIController.
            root.AddComponent<SignSystem>();
            root.AddComponent<LoadAdsFinished>();
            root.AddComponent<Tools>();
            Transform t = root.transform;

            Add<Image>("Image", t);
            // The coin label is a child of ImageCoin, and HallUIController gets the label while
            // UIHall gets the icon.
            hall.imageCoin = Add<Image>("ImageCoin", t).transform;
            hallUI.textCoin = Label("TextCoin", hall.imageCoin, "0");

            // Game buttons: UIHall and HallUIController find them by these paths; each has an ImageLock.
            var content = Obj("Content", Obj("Viewport", Obj("Scroll View", t).transform).transform).transform;
            // Builds fifteen game buttons across three areas (6, 3 and 6), each with an ImageLock
            // child. An example path is GamesBoxHall/Scroll
            // View/Viewport/Content/AreaThree/ButtonQCZJ.
            GameButtons(Obj("AreaOne", content).transform, "ButtonJump", "ButtonKnife", "Button2048", "ButtonStar", "ButtonSnake", "ButtonPuzzleBall");
            GameButtons(Obj("AreaTwo", content).transform, "ButtonTQWZ", "ButtonWELVELIA", "ButtonTower");
            GameButtons(Obj("AreaThree", content).transform, "ButtonKXTYT", "ButtonQCZJ", "ButtonQCYX", "ButtonBLOCK", "ButtonCANDY", "ButtonBICYCLE");
            // Another ButtonJump, under JumpHall. The same name appears in AreaOne and MainUI, so
            // a path must include its parent to pick one.
            Btn("ButtonJump", Obj("JumpHall", t).transform);
            var first = Obj("FirstPanel", t).transform;
            Btn("JumpBtn", first);
            Btn("MoreBtn", first);

            var main = Obj("MainUI", t);
            foreach (var name in new[] { "ButtonJump", "ButtonSnake", "ButtonGame2048", "ButtonTower", "ButtonMore" })
                Btn(name, main.transform);
            // MainUI is added after its five buttons exist, so they are already in place when its
            // Awake runs on AddComponent.
            main.AddComponent<MainUI>();

            Btn("ButtonSetting", t);
            Btn("ButtonStore", t);
            Btn("ButtonClaim", t);
            // Kept so that ShopUI can be opened from it below.
            var buttonShop = Btn("ButtonShop", t);
            Btn("QuitBtn", t);

            // Native ad holder (UIHall.TestUI) with its in-map ad background.
            hall.TestUI = Obj("TestUI", t);
            // The ad background sits inside TestUI, with LoadShowAdmob on TestUI itself.
            Add<Image>("ImageVideoBg", hall.TestUI.transform);
            hall.TestUI.AddComponent<LoadShowAdmob>();
            // The banner area gets HideAds and the video area gets AdsHide, two different
            // components.
            Add<Image>("BannerArea", t).gameObject.AddComponent<HideAds>();
            Add<Image>("VideoAdArea", t).gameObject.AddComponent<AdsHide>();

            // CoinsEffect, with an "s", is a separate object from the CoinEffect popups made next.
            hall.coinEffect = Obj("CoinsEffect", t).transform;
            hall.coinEffect.gameObject.AddComponent<CoinsEffect>();
            CoinPopups(t);

            hall.signUI = SignPanel(t);
            // UIHall.shopUI holds the StoreUI panel. The ShopUI panel is reachable only through
            // ButtonShop's listener.
            hall.shopUI = StorePanel(t);
            var shop = ShopPanel(t);
            buttonShop.onClick.AddListener(() => shop.SetActive(true)); // inspector call: ShopUI.SetActive(true)
            hall.settingUI = SettingPanel(t);
            // The tip dialog comes from a shared helper, and TipUIMag is added to its object.
            TipDialog(t).gameObject.AddComponent<TipUIMag>();
            QuitPanel(t);
            VideoHintPanel(t);
            LoadingAdPanel(t);
        }

        /// <summary>
        /// For example, GameButtons(area, "ButtonStar") makes area/ButtonStar/ImageLock.
        /// </summary>
        static void GameButtons(Transform area, params string[] names)
        {
            foreach (var name in names)
                Add<Image>("ImageLock", Btn(name, area).transform);
        }

        /// <summary>CoinEffect's three popups, each an Animator with a TextCoin.</summary>
        static void CoinPopups(Transform parent)
        {
            // Makes CoinEffect01 to CoinEffect03 as hidden Animators, each with a TextCoin label.
            // CoinEffect is added after them.
            var go = Obj("CoinEffect", parent);
            for (int i = 1; i <= 3; i++)
            {
                var popup = Add<Animator>("CoinEffect0" + i, go.transform, false);
                Label("TextCoin", popup.transform);
            }
            go.AddComponent<CoinEffect>();
        }

        static Transform SignPanel(Transform parent)
        {
            var go = Obj("SignUI", parent, false); // UIHall.OnEnable opens it when a sign-in is due
            var panel = Obj("Panel", go.transform).transform;
            var group = Obj("ToggleGroup", panel).transform;
            // The seven day toggles are not interactable, so "click" on any of them prints
            // "nothing to click".
            for (int i = 1; i <= 7; i++) Tgl("Day" + i, group).interactable = false;
            Label("TextSignBtn", Btn("ButtonSign", panel).transform);
            var video = Btn("ButtonVideoSign", panel).transform;
            Label("TextVideoSignBtn", video);
            var sign = go.AddComponent<SignUI>();
            // The loading and ad images sit inside ButtonVideoSign, next to its label.
            sign.imageLoading = Add<Image>("ImageLoading", video);
            sign.imageLoadAd = Add<Image>("ImageLoadAd", video);
            Btn("ButtonClose", panel);
            return go.transform;
        }

        /// <summary>The store (UIHall.shopUI, opened by ButtonStore): coin packs, knife skins, remove-ads.</summary>
        static Transform StorePanel(Transform parent)
        {
            var go = Obj("StoreUI", parent);
            var t = go.transform;
            Btn("BtnHome", t);
            Label("TextCoin", Add<Image>("ImageCoin", Obj("Head", t).transform).transform, "0");
            Btn("ButtonClickAds", t);
            var packs = Obj("PayList", t).transform;
            // Six packs named by amount, ButtonPay2 to ButtonPay50.
            foreach (var n in new[] { 2, 6, 10, 18, 30, 50 }) Btn("ButtonPay" + n, packs);
            var ads = Obj("CoinScrollView", t).transform;
            Btn("ButtonMoveAds", ads);
            Add<Image>("HasMoveAds", ads);
            // The name includes " (2)". Commands splits only at the first space, so a path
            // containing it still works.
            var skins = Obj("CoinScrollView (2)", t).transform;
            // Makes skin1 to skin3, each with an image, a price label and a hidden HasBuyText
            // carrying its own Text.
            for (int i = 1; i <= 3; i++)
            {
                var skin = Btn("skin" + i, skins).transform;
                Add<Image>("skinImage", skin);
                Label("MoneyText", skin);
                Obj("HasBuyText", skin, false).AddComponent<Text>();
            }
            var pay = Btn("PayButton", t);
            // The PayButton component is created here, and its btnClick becomes the button's
            // listener.
            pay.onClick.AddListener(pay.gameObject.AddComponent<PayButton>().btnClick); // inspector call
            // StoreUI is added last, after everything it looks up exists.
            go.AddComponent<StoreUI>();
            return t;
        }

        /// <summary>The shop: coins for a watched ad and for shares (opened by ButtonShop).</summary>
        static GameObject ShopPanel(Transform parent)
        {
            // Stays hidden until ButtonShop's listener activates it.
            var go = Obj("ShopUI", parent, false);
            var head = Obj("Head", go.transform).transform;
            Btn("ButtonReturn", head);
            Label("TextCoin", Add<Image>("ImageCoin", head).transform, "0");
            var content = Obj("Content", go.transform).transform;
            var addCoin = Btn("ButtonAddCoin", content, ""); // its first Text is the button label
            Label("TextLookAdCount", addCoin.transform);
            Add<Image>("ImageCoin", addCoin.transform);
            var shop = go.AddComponent<ShopUI>();
            shop.imageLoading = Add<Image>("ImageLoading", addCoin.transform);
            shop.imageLoadAd = Add<Image>("ImageLoadAd", addCoin.transform);
            Label("TextShareCount", Btn("ButtonShare", content).transform);
            return go;
        }

        static Transform SettingPanel(Transform parent)
        {
            var go = Obj("SettingUI", parent);
            Btn("ButtonReturn", Obj("Head", go.transform).transform);
            var content = Obj("Content", go.transform).transform;
            var login = Btn("ButtonLogin", content).transform;
            Label("TextContent", login); // first Text under ButtonLogin: the name / login hint
            Label("Text", login);
            var reward = Obj("Content", login).transform;
            // The login reward shows "20" beside its coin image.
            Label("TextCoin", reward, "20");
            Add<Image>("ImageCoin", reward);
            var dropdown = Add<Dropdown>("Dropdown", content);
            // The label starts on the first option.
            Label("TextLanguage", dropdown.transform, "中文");
            // The dropdown's option list (中文, English), as items a click selects.
            string[] options = { "中文", "English" };
            // Each option is a button named like "Item 1: English". The index is copied per pass
            // because a C# for-loop variable is shared by all closures: without the copy, every
            // item would set 2, which is past the last option.
            for (int i = 0; i < options.Length; i++)
            {
                int index = i;
                Btn("Item " + i + ": " + options[i], dropdown.transform).onClick.AddListener(() => dropdown.value = index);
            }
            // LanuageController sits on the dropdown, and SettingUI is added after the whole panel
            // is built.
            dropdown.gameObject.AddComponent<LanuageController>();
            go.AddComponent<SettingUI>();
            return go.transform;
        }

        static void QuitPanel(Transform parent)
        {
            var go = Obj("QuitGamePanel", parent); // its Awake hides it
            // The panel root itself also carries an Image and a Button.
            go.AddComponent<Image>();
            go.AddComponent<Button>();
            var bg = Add<Image>("BG", go.transform).transform;
            Btn("Back", bg);
            Btn("Quit", bg);
            Label("Text", bg);
            go.AddComponent<QuitGamePanel>();
        }

        static void VideoHintPanel(Transform parent)
        {
            var go = Obj("VideoHintUI", parent, false);
            var hint = go.AddComponent<VideoHintUI>();
            hint.centText = Label("TextCent", go.transform);
            hint.playText = Label("TextPlay", go.transform);
            hint.btnReturn = Btn("ButtonReturn", go.transform, "");
            // GetComponentInChildren also checks the button's own object before its children, and
            // returns the first Text it finds.
            hint.ReturnText = hint.btnReturn.GetComponentInChildren<Text>();
        }

        static void LoadingAdPanel(Transform parent)
        {
            var go = Obj("LoadingAdUI", parent, false);
            Add<Image>("ImageProgress", go.transform);
            Label("TextTime", go.transform);
            // The limit is copied from ReliveData once, when the scene is built.
            go.AddComponent<LoadingAdUI>().limitTime = ReliveData.loadAdLimitTime;
        }
    }
}
