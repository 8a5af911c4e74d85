/*
 * Device info for the Google Play build of the app. It fixes the app version and maps each client,
 * server, payment and vendor identifier to its Google variant. It also puts the "Google" config
 * prefix ahead of the prefixes the base class supplies.
 */
using System.Linq;
using Android.App;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Server.Model;
using DeviceInfo = BRITEVEX.Android.Common.AndroidDeviceInfo;

namespace BRITEVEX.Android
{
    public class GoogleDeviceInfo : DeviceInfo
    {
        /// <summary>
        /// `new` hides the base constant of the same name, and ApplicationVersion returns this
        /// value.
        /// </summary>
        public new const string AppVersion = "2.9.0";

        public GoogleDeviceInfo(Activity activity) : base(activity)
        {
        }

        #region Overrides of AndroidDeviceInfo

        public override string ApplicationVersion => AppVersion;

        public override ClientType StandaloneClientType => ClientType.AndroidGoogleStandalone;

        public override ClientType SocialNetworkClientType => ClientType.AndroidGoogle;

        public override SYDENOR.Common.Model.ClientType OneConnectClientType => SYDENOR.Common.Model.ClientType.AndroidGoogleOne;

        public override ServerPlatformType ServerPlatformType => ServerPlatformType.AndroidGoogle;

        public override PoPlatformType PoPlatformType => PoPlatformType.Google;

        public override string ServerPlatformName => "Android";

        /// <summary>
        /// "Google" comes first and the base prefixes follow in their own order. For example, base
        /// {"A"} gives {"Google","A"}.
        /// </summary>
        public override string[] PlatformConfigPrefixes => Enumerable
            .Concat(new[] {"Google"}, base.PlatformConfigPrefixes)
            .ToArray();

        public override string VendorType => "Google";

        public override PaymentMethods PaymentMethod => PaymentMethods.GooglePlayMarket;
        #endregion
    }
}
