using UnityEngine;

namespace MiniGamesJump
{
    /// <summary>
    /// Existing comments number members 0 to 9, so reordering or inserting changes stored values.
    /// </summary>
    public enum E_StageType
    {
        CubeNormal, //方块 0
        CylinderNormal, //圆柱 1
        CubeSpecial,        //方块 特殊 2 
        CylinderSpecial,        //圆柱 木桩 3
        Piano,      //钢琴 4
        Robot,      //机器人 5
        MoFang,     //魔方 6
        Unbrella,       //雨伞 7
        Chair,      //椅子 8
        Cup,        //杯子 9
    }

}
