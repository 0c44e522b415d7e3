/*
 * Lists the message types that EventController uses as keys. Each member names one kind of
 * broadcast, such as showing a tip or refreshing coins.
 */
namespace GameCore
{
    /// <summary>
    /// EventDispatcher 的消息类型
    /// </summary>
    public enum EMessageType
    {
        CloseTip,
        InitCoin,
        InitLookAdCount,
        InitShareCount,
        InitShopCoin,
        InitSignUI,
        InitTipButtonText,
        LockedGame,
        RefreshShopCoin,
        ShowDialog,
        ShowTip,
        TipSetactive,
        UnLockedGame,
        UpdateSettingUI,
    }
}
