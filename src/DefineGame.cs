/*
 * Holds shared constants: the 720 by 1280 design resolution, tile sorting orders, the jump height
 * for tiles that pass a check, a color-change timing value and resource folder paths.
 */
using UnityEngine;

//游戏基础定义
public class DefineGame
{
    public const int DESIGN_WIDTH = 720;
    public const int DESIGN_HEIGHT = 1280;

    //中层瓷砖层级定义
    public const int SortOrder_WhiteBorder = 0;
    public const int SortOrder_WhiteBorderJump = 2;
    public const int SortOrder_StarItem = 1;
    public const int SortOrder_JumpItem = 4;


    //前景层瓷砖层级定义
    public const int SortOrder_BlockScore = 12;

    
    //通过检测的格子跳起的距离
    public const int Select_Jump_Height = 22;


    //点击返回场景后，改变跳台瓷砖颜色的时间点
    public const int ClickCloseChangeColor = 10;

    //要加载的资源相对目录名称定义
    public const string PackageResPath_Star = "Star/UI";
    public const string PackageResPath_Hall = "Hall/UI";
}
