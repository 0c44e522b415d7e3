/// <summary>
/// FairyGUI 界面类型: 下划线后的部分是包名 (UI_Tip, UI_Main ...), 见 UIBase
/// </summary>
public enum E_UIType
{
    Tip,
    Star_Main,
    Star_Game,
    Star_Setting,
    Star_Reward,
    Star_Fail,
    Star_JiaYou,
}
