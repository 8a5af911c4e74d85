/*
 * Maps each supported ClientType to the readable name used for that client, and exposes the table
 * only as a read-only dictionary.
 */
using System.Collections.Generic;
using SYDENOR.Common.Model;

namespace BRITEVEX.Shared.UserService.Model
{
    public static class ClientTypeToNameMapping
    {
        /// <summary>
        /// Each ClientType may appear only once, because the collection initializer calls Add and a
        /// repeated key would throw while the type initializes. ClientTypeConvertor looks names up
        /// with the indexer, so a ClientType missing here throws KeyNotFoundException there instead
        /// of returning a default name. Several entries have the same display name with an "-SA",
        /// "-FB" or "-ONE" suffix, and these suffixes keep the login variants of one platform
        /// apart.
        /// </summary>
        private static Dictionary<ClientType, string> _map = new Dictionary<ClientType, string>
        {
            { ClientType.AndroidAmazonRenvatra, "Android-Amazon" },
            { ClientType.AndroidGoogleRenvatra, "Android-Google" },

            { ClientType.AndroidAmazonRenvatraSocialAuth, "Android-Amazon-SA" },
            { ClientType.AndroidGoogleRenvatraSocialAuth, "Android-Google-SA" },

            { ClientType.PartnerRewardAndroidSocialAuth, "PRAS-FB" },
            { ClientType.PartnerRewardAppleSocialAuth, "PRAS-SA" },

            { ClientType.SmAndroidGoogleOneConnect, "SM Android-Google-ONE" }, //229
            { ClientType.SmAndroidAmazonOneConnect, "SM Android-Amazon-ONE" }, //228
            { ClientType.SmPartnersRewardAppleOneConnect, "SM PRAS (playtime reward App Store)-ONE" }, //233

            { ClientType.AppleHd, "Apple-HD" }, //1
            { ClientType.AppleIphone, "Apple-Iphone4" }, //3

            { ClientType.AppleHdSocialAuth, "Apple-Ipad-SA" }, //27
            { ClientType.AppleIphoneSocialAuth, "Apple-Iphone4-SA" }, //29

            { ClientType.SmAppleIphoneOneConnect, "SM Apple-Iphone4-ONE" }, //227
            { ClientType.SmAppleHdOneConnect, "SM Apple-Ipad-ONE" }, //226

            { ClientType.PhoneWindowsUniversalRenvatraSocialAuth, "SM-Windows-Phone-SA" },
            { ClientType.PhoneWindowsUniversalRenvatraFacebook, "SM-Windows-Phone-FB" },

            { ClientType.WindowsTenUniversalRenvatraSocialAuth, "SM-Windows-10-SA" },
            { ClientType.WindowsTenUniversalRenvatraFacebook, "SM-Windows-10-FB" },

            { ClientType.SmWindowsTenOneConnect, "SM Windows 10-ONE" }
        };

        /// <summary>
        /// Callers get the dictionary through the read-only interface, so they can look entries up
        /// but cannot add or change them.
        /// </summary>
        public static IReadOnlyDictionary<ClientType, string> Map => _map;
    }
}
