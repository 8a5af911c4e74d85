/*
 * Model for one gift list item: the coupon and its sender, settable send and collect states, and a
 * Process event that reports which button role was pressed.
 */
using System;
using BRITEVEX.Shared.API.Model.Gifts;

namespace BRITEVEX.Shared.Gifts.Model.ListItems
{
    public interface IGiftItemModel
    {
        event Action<GiftButtonRole> Process;

        CouponKind CouponType { get; }
        CouponGroupKind CouponGroupKind { get; }
        Coupon RawCoupon { get; }
        string SenderId { get; }
        string SenderName { get; }
        FriendGiftSendState SendState { get; set; }
        FriendGiftCollectState CollectedState { get; set; }
    }

    public enum FriendGiftSendState
    {
        NotSent,
        SentToday,
        SentNow,
        SendingFailed,
        Disabled,
        /// <summary>
        /// CanSend and CantSend are aliases for NotSent (0) and Disabled (4), so
        /// default(FriendGiftSendState) is both NotSent and CanSend.
        /// </summary>
        CanSend = NotSent,
        CantSend = Disabled,
    }

    public enum FriendGiftCollectState
    {
        NotCollected,
        Collected
    }    
    
    /// <summary>
    /// Bit flags: Collect 1, GiftBack 2, ShowMe 4 and GoToAlbum 8 combine bitwise, so
    /// CollectAndGiftBack is 3 and CollectAndShow is 5. No member equals 0, so an unset role has no
    /// name.
    /// </summary>
    [Flags]
    public enum GiftButtonRole
    {
        Collect = 1,
        GiftBack = 2,
        CollectAndGiftBack = Collect | GiftBack,

        ShowMe = 4,
        CollectAndShow = Collect | ShowMe,

        GoToAlbum = 8
    }
}
