/*
 * Contract for an inbox and push-message integration. It exposes whether the integration is
 * supported, the supplier and device tokens, the unread count, push registration and inbox
 * enablement, with events for unread count changes, inbox enablement changes and received coupons.
 * Initialize returns a Task; the other calls sync device tags from user flags and a loyalty
 * status, set custom fields from user info, show a pending rich message, show or refresh the inbox
 * and return a coupon token.
 */
using System;
using BRITEVEX.Shared.Loyalty;
using System.Threading.Tasks;
using BRITEVEX.Shared.API.Model.Lobby;

namespace BRITEVEX.Shared.Notifications
{
    public interface IGalmeriaService
    {
        event Action<int> UnreadMessagesChanged;

        event Action<bool> IsInboxEnabledChanged;

        event Action<string, bool> CouponReceived;

        bool Supported { get; }

        string SupplierToken { get; }

        string DeviceToken { get; }

        int UnreadMessages { get; }

        bool RegisteredForPush { get; }

        bool IsInboxEnabled { get; }

        Task Initialize();

        void SyncDeviceTags(bool isSocialNetwork, bool isPayer, bool isOneWeekSinceLastPayment, LoyaltyStatus loyaltyStatus);

        void SetupCustomFields(GetUserInfoResponse userInfo, LoyaltyService loyalty, string userId);

        void ShowPendingRichMessage();

        void ShowInbox();

        void RefreshInbox();

        string GetCouponToken();
    }
}
