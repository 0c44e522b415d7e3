/*
 * Level reward popup for the star game. Matching is paused while it is shown and resumed when it
 * is hidden, and the next button plays the hide animation.
 */
namespace MiniGamesStar
{
    /// <summary>
    /// 过关奖励弹窗
    /// </summary>
    public class UIReward : UIBase
    {
        public override string PackageResPath => DefineGame.PackageResPath_Star;

        public UIReward(E_UIType uiType) : base(uiType) { }

        protected override void OnMyInitUI()
        {
            contentPane.GetChild("BtnNext").onClick.Add(OnBtnNextClick);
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

        private void OnBtnNextClick()
        {
            HideAnim();
        }
    }
}
