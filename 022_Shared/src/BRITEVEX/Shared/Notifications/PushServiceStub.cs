/*
 * No-op push service. It reports push as unsupported and unregistered, returns empty tokens and a
 * null coupon token, completes its async methods at once and reports the OS setting as Unknown.
 */
using System;
using System.Threading.Tasks;
using Core.Utils;
using BRITEVEX.Contracts.Notifications;

namespace BRITEVEX.Shared.Notifications {
    public class PushServiceStub : IPushService {
        /// <summary>
        /// Events start with empty delegates, so they can be invoked without a null check; this
        /// class never raises them.
        /// </summary>
        public event Action<string, bool> CouponReceived = delegate {};
        public event Action<PushNotificationsState> PushNotificationsStateChanged = delegate {};
        public bool IsSupported { get { return false; } }
        public string SupplierToken { get { return string.Empty; } }
        public string DeviceToken { get { return string.Empty; } }
        public bool IsRegisteredForPushes { get { return false; } }
        public string CouponToken => null;
        public Task Initialize() { return TaskUtils.CompletedTask; }
        public Task SetupUserData() { return TaskUtils.CompletedTask; }
        public void ShowPendingMessage() {}

        public void ProposeManualRegistration() {
        }

        public PushNotificationsState IsEnabledInOSSettings() {
            return PushNotificationsState.Unknown;
        }
    }
}
