/*
 * Integer IDs for sounds, with background tracks in the 1000s and effects in the 2000s, shared as
 * compile-time constants.
 */
using UnityEngine;

public class SoundDefine
{
    public const int Star_Bg_GuZhang = 1001;

    public const int Star_Bg_GameOver = 1002;

    public const int Star_ClickButton = 2001;

    public const int Star_PopStar = 2002;

    public const int Star_Select = 2003;

    public const int Jump_Start = 2004;

    public const int Jump_ArriveCenter = 2005;

    public const int Jump_ArriveNormal = 2006;

    public const int Jump_Dead = 2007;

    public const int Jump_DunXia = 2008;
}
