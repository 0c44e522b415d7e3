/*
 * Failure popup for the star game. Matching is paused while it is shown, and the main-menu button
 * plays the hide animation before ending the game and returning to the main UI.
 */
namespace MiniGamesStar
{
    /// <summary>
    /// 失败弹窗：对局结束，回主界面
    /// </summary>
    public class UIFail : UIBase
    {
        public override string PackageResPath => DefineGame.PackageResPath_Star;

        public UIFail(E_UIType uiType) : base(uiType) { }

        protected override void OnMyInitUI()
        {
            contentPane.GetChild("BtnMainMenu").onClick.Add(OnBtnMainMenuClick);
        }

        protected override void OnShown()
        {
            ShowAnim();
            MatchMgr.IsPauseMatch = true;
        }

        protected override void OnHide()
        {
            MatchMgr.IsPauseMatch = false;
        }

        private void OnBtnMainMenuClick()
        {
            HideAnim(BackMainMenu);
        }

        private void BackMainMenu()
        {
            // Hides the stars and marks no game in progress so the round is not kept, then closes
            // the game UI and opens the main one.
            MatchMgr.Instance.ShowOrHideStar(false);
            ModuleStar.Instance.HasGame = false;
            UIMgr.Instance.HideUI(E_UIType.Star_Game);
            UIMgr.Instance.ShowUI(E_UIType.Star_Main);
        }
    }
}
