/*
 * Defines two enums: game ids with explicit numbers, and scene types numbered implicitly from Hall
 * = 0.
 */
using UnityEngine;

/// <summary>
/// 游戏类型的id
/// </summary>
public enum EGameId
{
    None = -1,//无效值

    /// <summary>
    /// Valid ids run from 0 to 14 with no gaps.
    /// </summary>
    Jump = 0,
    Tower = 1,
    WELVELIA = 2,
    Game2048 = 3,
    Knife = 4,
    Star = 5,
    PuzzleBall = 6,
    Snake = 7,
    TQWZ = 8,

    KXTYT = 9,
    QCZJ = 10,
    QCYX = 11,
    BLOCK = 12,
    CANDY = 13,
    BICYCLE = 14,
}

public enum E_SceneType
{
    Hall = 0,
    Star = 1,
    /// <summary>
    /// From here on the values are implicit (JumpNew is 2, Game2048 is 3), so inserting a member
    /// here renumbers every later scene.
    /// </summary>
    JumpNew,
    Game2048,
    MineMenu,
    MineMap,
    KnifeHome,
    KnifeGame,
    BallTQWZ,
    BallTQSW,
    BallWELVELIA,
    Tower,
    Snake,
    Perish,

    GroupStarMain,

    PuzzleBall_Main,
    PuzzleBall_SelectLevel,

    KXTYT,
    QCZJ,
    QCYX,
    BLOCK,
    CANDY,
    BICYCLE,
    Game,   // KXTYT 的游戏场景, 返回键回到 KXTYT
}
