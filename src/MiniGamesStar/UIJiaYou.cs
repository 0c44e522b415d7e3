/*
 * Encouragement popup that plays its Anim_JiaYou transition each time it is shown and hides itself
 * when the transition ends.
 */
using FairyGUI;

namespace MiniGamesStar
{
    /// <summary>
    /// “加油”鼓励提示：播放动画后自己隐藏
    /// </summary>
    public class UIJiaYou : UIBase
    {
        Transition _anim;

        public override string PackageResPath => DefineGame.PackageResPath_Star;

        public UIJiaYou(E_UIType uiType) : base(uiType) { }

        protected override void OnMyInitUI()
        {
            _anim = contentPane.GetTransition("Anim_JiaYou");
        }

        protected override void OnShown()
        {
            _anim.Play(HideSelf);
        }
    }
}
