/*
 * In-game UI of the star game. It finds and hides the background mask when built and opens the
 * settings popup from its button; ShowBgMask lets popups toggle the mask.
 */
using FairyGUI;

namespace MiniGamesStar
{
    public class UIGame : UIBase
    {
        GObject _bgMask;

        public override string PackageResPath => DefineGame.PackageResPath_Star;

        public static UIGame Instance { get; private set; }

        public UIGame(E_UIType uiType) : base(uiType)
        {
            // Instance is set at construction, before OnMyInitUI runs, so ShowBgMask can be called
            // while _bgMask is still null.
            Instance = this;
        }

        protected override void OnMyInitUI()
        {
            _bgMask = contentPane.GetChild("BgMask");
            _bgMask.visible = false;
            contentPane.GetChild("BtnSetting").onClick.Add(OnBtnSettingClick);
        }

        private void OnBtnSettingClick()
        {
            UIMgr.Instance.ShowUI(E_UIType.Star_Setting);
        }

        /// <summary>
        /// 弹窗下的遮罩；本界面还未显示过时没有遮罩可设
        /// </summary>
        public void ShowBgMask(bool show)
        {
            if (_bgMask != null)
            {
                _bgMask.visible = show;
            }
        }
    }
}
