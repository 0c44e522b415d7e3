/*
 * Main menu of the star game. Start hides this menu, opens the game UI and shows the stars; Back
 * loads the hall scene asynchronously.
 */
namespace MiniGamesStar
{
    public class UIMain : UIBase
    {
        public override string PackageResPath => DefineGame.PackageResPath_Star;

        public UIMain(E_UIType uiType) : base(uiType) { }

        protected override void OnMyInitUI()
        {
            contentPane.GetChild("BtnStart").onClick.Add(OnBtnStartClick);
            contentPane.GetChild("BtnBack").onClick.Add(OnBtnBackClick);
        }

        private void OnBtnStartClick()
        {
            HideSelf();
            UIMgr.Instance.ShowUI(E_UIType.Star_Game);
            MatchMgr.Instance.ShowOrHideStar(true);
        }

        private void OnBtnBackClick()
        {
            SceneMgr.Instance.LoadSceneAsync(E_SceneType.Hall);
        }
    }
}
