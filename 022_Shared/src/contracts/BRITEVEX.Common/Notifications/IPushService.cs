/*
 * Defines a push service with async initialize and user setup steps, tokens for the supplier,
 * device and coupon, and events for coupons and push notification state changes.
 */
using System;
using System.Threading.Tasks;

namespace BRITEVEX.Contracts.Notifications
{
    /// <summary>
    /// Unknown is 0, so default(PushNotificationsState) reads as Unknown, distinct from Disabled.
    /// </summary>
    public enum PushNotificationsState
    {
        Unknown,
        Enabled,
        Disabled
    }

    public interface IPushService
    {
        event Action<string, bool> CouponReceived;
        
        event Action<PushNotificationsState> PushNotificationsStateChanged;

        bool IsSupported { get; }

        string SupplierToken { get; }

        string DeviceToken { get; }
        
        bool IsRegisteredForPushes { get; }

        string CouponToken { get; }

        Task Initialize();

        Task SetupUserData();

        void ShowPendingMessage();
        
        void ProposeManualRegistration();

        /// <summary>
        /// Returns the three-state enum rather than a bool, so callers must handle Unknown as well.
        /// </summary>
        PushNotificationsState IsEnabledInOSSettings();
    }
}
