/*
 * Shared enums for the block puzzle: dialog kinds, how a new dialog treats ones already showing,
 * promotion dialog kinds, product kinds and reward kinds.
 */
using UnityEngine;

namespace block_Puzzle
{
    public enum DialogType
    {
        PromoteQuit,
        PromotePopup,
        QuitGame,
        Pause,
        Settings,
        YesNo,
        Ok,
        Shop,
        Continue,
        InviteFriends
    }

    public enum DialogShow
    {
        DONT_SHOW_IF_OTHERS_SHOWING,
        REPLACE_CURRENT,
        STACK,
        SHOW_PREVIOUS,
        OVER_CURRENT
    }

    public enum PromoteType
    {
        QuitDialog,
        PopupDialog
    }

    public enum PType
    {
        Consumable = 0,
        NonConsumable,
        Subscription
    }

    /// <summary>
    /// 奖励类型
    /// </summary>
    public enum RewardType
    {
        /// <summary>
        /// None is 0, so a default RewardType means no reward.
        /// </summary>
        None = 0,
        RemoveAds,
        Currency,
    }
}
