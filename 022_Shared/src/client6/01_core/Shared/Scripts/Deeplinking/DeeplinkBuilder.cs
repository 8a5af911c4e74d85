/*
 * Turns a deeplink URL into a typed deeplink model by reading its query string. Keys are checked
 * in a fixed order: the coupon token first, then the open key, then a user-to-user notification
 * request, then the connect key, and last a clan id. Some open values map to their own types and
 * any other open value maps to the popup type. A URL that matches none of these still yields a
 * stub model holding the parsed parameters, but the method returns false.
 */
using System.Collections.Generic;
using Core.Http;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Shared.Deeplinking
{
    public class DeeplinkBuilder : IDeeplinkBuilder
    {
        private const string CouponTokenKey = "coupon_token";
        private const string OpenKey = "open";
        private const string OneConnectKey = "oneconnect";
        private const string JoinClanIdKey = "join_clan_id";
        private const string SlotoClubKey = "sloto_club";
        private const string SlotoQuestKey = "sloto_quest";
        private const string AuctionsPreviewKey = "auctions_preview"; 
        private const string DashesInfoKey = "dashes_info";
        private const string SagaMapKey = "saga_map";

        public bool TryGetDeeplinkModel(string url, out DeeplinkBase deeplink)
        {
            var properties = UriUtil.ParseQueryString(url, false);

            // The coupon key wins over every other key, so a URL carrying both coupon_token and
            // open builds a coupon deeplink.
            if (properties.TryGetValue(CouponTokenKey, out var token))
            {
                deeplink = new CouponDeeplink(token, properties);
            }
            else if (properties.TryGetValue(OpenKey, out var target))
            {
                // Example: open=saga_map builds a saga map deeplink, while open=Album matches none
                // of these values and builds a popup deeplink with Album as its target.
                if (EnsureParam(properties, OpenKey, SlotoClubKey))
                {
                    deeplink = new SlotoClubDeeplink(properties);
                }
                else if (EnsureParam(properties, OpenKey, SlotoQuestKey))
                {
                    deeplink = new SlotoQuestDeeplink(properties);
                }
                else if (EnsureParam(properties, OpenKey, AuctionsPreviewKey))
                {
                    deeplink = new AuctionsDeeplink(properties);
                }
                else if (EnsureParam(properties, OpenKey, DashesInfoKey))
                {
                    deeplink = new DashesDeeplink(properties);
                }
                else if (EnsureParam(properties, OpenKey, SagaMapKey))
                {
                    deeplink = new SagaMapDeeplink(properties);
                }
                else
                {
                    deeplink = new OpenPopupDeeplink(target, properties);
                }
            }
            else if (EnsureParam(properties, "ref", "notif") && EnsureParam(properties, "app_request_type", "user_to_user"))
            {
                deeplink = new OpenGiftsDeeplink(properties);
            }
            else if (properties.ContainsKey(OneConnectKey))
            {
                deeplink = new OneConnectDeeplink(properties);
            }
            else if (properties.TryGetValue(JoinClanIdKey, out var clanId))
            {
                deeplink = new JoinClanDeeplink(clanId, properties);
            }
            else
            {
                // The out value is still set on failure, so the caller can inspect the parsed
                // parameters even when false is returned.
                deeplink = new StubDeeplink(properties);
                return false;
            }
            
            return true;
        }

        /// <summary>
        /// Returns false when the key is missing as well as when its value differs. The string
        /// comparison is ordinal and case-sensitive, so open=Saga_Map does not match.
        /// </summary>
        private static bool EnsureParam(IDictionary<string, string> dict, string key, string expected)
        {
            return dict.TryGetValue(key, out var value) && value == expected;
        }
    }

    /// <summary>
    /// Deeplink that carries the value of join_clan_id alongside the full parameter set.
    /// </summary>
    public class JoinClanDeeplink : DeeplinkBase
    {
        public readonly string ClanId;

        public JoinClanDeeplink(string id, Dictionary<string, string> parameters) : base(parameters)
        {
            ClanId = id;
        }
    }
}
