using System.Linq;
using Android.App;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Server.Model;
using DeviceInfo = BRITEVEX.Android.Common.AndroidDeviceInfo;

namespace BRITEVEX.Android
{
    public class GoogleDeviceInfo : DeviceInfo
    {
        public new const string AppVersion = "2.9.0";

        public GoogleDeviceInfo(Activity activity) : base(activity)
        {
        }

        #region Overrides of AndroidDeviceInfo

        public override string ApplicationVersion => AppVersion;

        public override ClientType StandaloneClientType => ClientType.GoogleGame;

        public override ClientType SocialNetworkClientType => ClientType.GoogleSN;

        public override ServerPlatformType ServerPlatformType => ServerPlatformType.Android;

        public override PoPlatformType PoPlatformType => PoPlatformType.Android;

        public override string ServerPlatformName => "Android";

        public override string[] PlatformConfigPrefixes => Enumerable
            .Concat(new[] {"Google"}, base.PlatformConfigPrefixes)
            .ToArray();

        public override string VendorType => "Google";

        public override PaymentMethods PaymentMethod => PaymentMethods.GoogleStore;
        #endregion
    }
}
