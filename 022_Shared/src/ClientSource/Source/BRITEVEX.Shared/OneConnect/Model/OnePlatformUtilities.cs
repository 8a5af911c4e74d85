/*
 * Maps a device to a OneConnect platform. It uses the device's platform type first and falls back
 * to its server platform name. GetOnePlatformTypeName then turns that result into a display name
 * through a public static dictionary.
 */
using System.Collections.Generic;
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.OneConnect.Model
{
    public class OnePlatformUtilities
    {
        /// <summary>
        /// Undefined maps to an empty string, so an unrecognised device yields "" rather than a
        /// missing key.
        /// </summary>
        public static readonly Dictionary<OnePlatformTypes, string> _platformNameMap = new Dictionary
            <OnePlatformTypes, string>()
        {
            {OnePlatformTypes.Google, GooglePlatformName},
            {OnePlatformTypes.Apple, ApplePlatformName},
            {OnePlatformTypes.Windows10, Windows10PlatformName},
            {OnePlatformTypes.PRAS, PrassPlatformName},
            {OnePlatformTypes.Amazon, AmazonPlatformName},
            {OnePlatformTypes.Undefined, string.Empty}
        };

        /// <summary>
        /// These are compile-time constants, so the map above can use them even though they are
        /// declared after it.
        /// </summary>
        private const string GooglePlatformName = "Google";
        private const string ApplePlatformName = "Apple";
        private const string Windows10PlatformName = "Windows 10";
        private const string PrassPlatformName = "PRAS";
        private const string AmazonPlatformName = "Amazon";

        public static string GetOnePlatformTypeName(IDeviceInfo deviceInfo)
        {
            var type = GetOnePlatformType(deviceInfo);
            var name = string.Empty;
            // If a type were missing from the map, TryGetValue would set name to null, overwriting
            // the empty default set just above.
            _platformNameMap.TryGetValue(type, out name);

            return name;
        }

        public static OnePlatformTypes GetOnePlatformType(IDeviceInfo deviceInfo)
        {
	        // The platform type always wins over the server name, so an Android device whose
	        // ServerPlatformName is "Amazon" still returns Google. Only other platform types reach
	        // the name checks.
	        switch (deviceInfo.PlatformType)
	        {
		        case PlatformType.Android:
			        return OnePlatformTypes.Google;
		        case PlatformType.IOS:
			        return OnePlatformTypes.Apple;
				case PlatformType.W10:
					return OnePlatformTypes.Windows10;
				default:
			        // The comparison is exact and case-sensitive, so "pras" or "Amazon " falls
			        // through to Undefined.
			        if (deviceInfo.ServerPlatformName == PrassPlatformName)
			        {
				        return OnePlatformTypes.PRAS;

			        }
			        else if (deviceInfo.ServerPlatformName == AmazonPlatformName)
			        {
				        return OnePlatformTypes.Amazon;
			        }
					else
						return OnePlatformTypes.Undefined;
	        }
        }
    }
}
