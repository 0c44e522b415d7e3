/*
 * FairyGUI settings pop-up for the Star mini-game. OnMyInitUI binds the close, main-menu, sound
 * and two click-mode buttons. OnShown plays the open animation, pauses the match and refreshes the
 * sound and mode controls from SoundMgr and ModuleStar; OnHide resumes the match. Each toggle
 * writes through ModuleStar and then re-reads the state, so the controls show the stored values.
 */
using DG.Tweening;
using FairyGUI;
using I2.Loc;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SeldeNex;
using ZKWCryptoPlayerPrefs;

namespace MiniGamesStar
{
    public class UISetting : UIBase
    {
        /// <summary>
        /// Controller of the sound button, whose open and close pages show the sound state.
        /// </summary>
        Controller _controllerSound;

        GButton _btnModeClickOne;
        GButton _btnModeClickTwo;


        public override string PackageResPath => DefineGame.PackageResPath_Star;

        public UISetting(E_UIType uiType) : base(uiType) { }

        protected override void OnShown()
        {
            ShowAnim();
            // Pausing here and clearing the pause in OnHide keeps the match frozen while the panel
            // is shown.
            MatchMgr.IsPauseMatch = true;

            ShowSoundSetting();
            ShowClickMode();
        }

        protected override void OnHide()
        {
            MatchMgr.IsPauseMatch = false;
        }

        protected override void OnMyInitUI()
        {
            contentPane.GetChild("BtnClose").onClick.Add(OnBtnCloseClick);
            GButton btnMainMenu = contentPane.GetChild("BtnMainMenu").asButton;
            btnMainMenu.title = LocalizationManager.GetTranslation("飞刀手/主界面");
            btnMainMenu.onClick.Add(OnBtnBackMainMenuClick);
            GButton btnSound = contentPane.GetChild("BtnSound").asButton;
            _controllerSound = btnSound.GetController("c1");
            btnSound.onClick.Add(OnBtnOpenSoundClick);
            _btnModeClickOne = contentPane.GetChild("BtnClickModeOne").asButton;
            _btnModeClickOne.onClick.Add(OnModeOneClick);
            _btnModeClickTwo = contentPane.GetChild("BtnClickModeTwo").asButton;
            _btnModeClickTwo.onClick.Add(OnModeTwoClick);
        }

        /// <summary>
        /// 显示音效设置
        /// </summary>
        private void ShowSoundSetting()
        {
            if (SoundMgr.Sound)
            {
                _controllerSound.SetSelectedPage("open");
            }
            else
            {
                _controllerSound.SetSelectedPage("close");
            }
        }

        /// <summary>
        /// 显示点击模式设置
        /// </summary>
        private void ShowClickMode()
        {
            // The two buttons are set as a pair, so exactly one of them is selected; twice-touch
            // mode selects button two.
            _btnModeClickOne.selected = !ModuleStar.Instance.IsTouchTwiceMode;
            _btnModeClickTwo.selected = ModuleStar.Instance.IsTouchTwiceMode;
        }

        private void OnBtnCloseClick()
        {
            HideAnim();
        }

        private void OnBtnBackMainMenuClick()
        {
            ReliveData.isRelive = false;
            // The scene switch waits for HideAnim's callback, which runs after this panel has been
            // hidden.
            HideAnim(BackMainMenu);
        }

        private void BackMainMenu()
        {
            MatchMgr.Instance.ShowOrHideStar(false);
            ModuleStar.Instance.HasGame = true;
            UIMgr.Instance.HideUI(E_UIType.Star_Game);
            UIMgr.Instance.ShowUI(E_UIType.Star_Main);
        }

        private void OnBtnOpenSoundClick()
        {
            // Inverts the current SoundMgr value. ModuleStar applies it, then ShowSoundSetting
            // re-reads SoundMgr.Sound.
            bool open = !SoundMgr.Sound;
            ModuleStar.Instance.SetOpenAudio(open);
            ShowSoundSetting();
        }

        private void OnModeOneClick()
        {
            ModuleStar.Instance.SetTouchMode(false);
            ShowClickMode();
            // Changing the mode also clears any selection left from twice-touch mode.
            TouchMgr.Instance.ClearSelectTwoMode();
        }

        private void OnModeTwoClick()
        {
            ModuleStar.Instance.SetTouchMode(true);
            ShowClickMode();
            TouchMgr.Instance.ClearSelectTwoMode();
        }
    }
}
