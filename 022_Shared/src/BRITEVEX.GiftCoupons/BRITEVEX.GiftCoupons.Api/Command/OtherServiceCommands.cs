/*
 * Parameter and result holders for coupon commands. Collect-all requests carry coupon tokens, a
 * view context for error popups and a stop token, and default to the user-to-user coins type. Send
 * requests fix their type and friend ids at construction, while receiver info pairs a receiver set
 * with a limit flag.
 */
using System.Collections.Generic;
using BRITEVEX.GiftCoupons.API.Model;
using BRITEVEX.GiftCoupons.API.Command;

namespace BRITEVEX.GiftCoupons.API.Command
{
    using System.Threading;
    using SYDENOR.Common.UI;

    public class CollectAllCommandParams
    {
        public IViewContext ErrorPopupsViewContext;
        public CancellationToken StopToken;

        public string[] CouponTokens;
        public CouponType Type = CouponType.UserToUserCoins;
    }

    public class CouponCommandParams
    {
        public readonly CouponType Type;
        public readonly string[] FriendsIds;
        public bool IsGiftBack;

        public CouponCommandParams(CouponType type,
            string[] friendsIds,
            bool isGiftBack = false)
        {
            Type = type;
            FriendsIds = friendsIds;
            IsGiftBack = isGiftBack;
        }
    }

    public class CouponReceiversInfo
    {
        public HashSet<string> Receivers;
        public bool IsSendLimitReached;
    }
}
