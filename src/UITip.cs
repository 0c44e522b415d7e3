using UnityEngine;
using FairyGUI;

/// <summary>
/// 提示界面
/// </summary>
public class UITip : UIBase
{
    private GTextField _labelTip;
    private Transition _animTip;

    public UITip(E_UIType uiType) : base(uiType)
    {
        // Each construction replaces the static Instance, so it points to the latest tip.
        Instance = this;
    }

    public override string PackageResPath
    {
        get
        {
            return DefineGame.PackageResPath_Star;
        }
    }

    public static UITip Instance { get; private set; }

    protected override void OnMyInitUI()
    {

        if (SceneMgr.Instance.CurrentSceneType == E_SceneType.Game)
        {
            // In the Game scene, the panel is moved down to half the root's height.
            contentPane.SetPosition(0, GRoot.inst.height * 0.5f, 0);
        }

        //得到组件
        _labelTip = contentPane.GetChild("LabelTip").asTextField;

        //获取动画
        _animTip = contentPane.GetTransition("Anim_Tip");
    }

   
    /// <summary>
    /// 显示内容
    /// </summary>
    /// <param name="tip">提示内容</param>
    public void ShowTip(string tip)
    {
        //显示面板
        UIMgr.Instance.ShowUI(UIType);

        //文本改变
        if (_animTip.playing)
        {
            // Stopping a running transition first lets a new tip restart the animation from its
            // beginning.
            _animTip.Stop();
        }
        _labelTip.text = tip;

        //播放动画
        _animTip.Play(HideSelf);
    }
}
