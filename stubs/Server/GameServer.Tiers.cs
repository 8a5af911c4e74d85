// Stand-in for the game's servers, the loyalty tiers (TRS): a player's tier comes from the loyalty points its purchases
// earned; lobby/tier/userInfo answers the player's tier and points, lobby/tierv2/info the tiers with their benefits,
// common/event takes the TRS popups the client reports shown. The login answers the TRS state and the status bonus
// (the welcome bonus's share the player's tier adds).
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const int OneClientTrsFeature = 92;
        // values chosen: no file of the sources gives them (points a dollar spent; the registration state of a
        // player this server registered; the benefits' ids are the client's LoyaltyBenefit)
        public const double LoyaltyPointsPerDollar = 100;
        public const string RegistrationState = "NEW_TELRANIA_USER";
        public const int RegularSession = 0;
        public const int CoinPackagesBenefit = 6;
        public const int WelcomeBonusMultiplierBenefit = 15;
        public const int MegaBonusMultiplierBenefit = 16;

        // The tiers, lowest first (id, name, points from, benefits: coin packages' extra %, welcome bonus multiplier,
        // mega bonus extra %). values chosen: no file of the sources gives them
        public static readonly Tier[] Tiers =
        {
            new Tier(1, "Bronze", 0, 0, 1, 0), new Tier(2, "Silver", 5000, 5, 1.5, 5), new Tier(3, "Gold", 20000, 10, 2, 10),
            new Tier(4, "Platinum", 50000, 15, 2.5, 15), new Tier(5, "Diamond", 200000, 20, 3, 20), new Tier(6, "Royal Diamond", 1000000, 30, 4, 30)
        };

        public class Tier
        {
            public readonly int Id;
            public readonly string Name;
            public readonly long Points;
            public readonly double Packages;
            public readonly double WelcomeBonus;
            public readonly double MegaBonus;

            public Tier(int id, string name, long points, double packages, double welcomeBonus, double megaBonus)
            {
                Id = id;
                Name = name;
                Points = points;
                Packages = packages;
                WelcomeBonus = welcomeBonus;
                MegaBonus = megaBonus;
            }
        }

        public static int TierOf(double points)
        {
            return Tiers.Last(t => t.Points <= points).Id;
        }

        // The TRS routes (null: not one of them).
        private string TierRoutes(Player player, string route, Dictionary<string, string> request)
        {
            if (route == "lobby/tier/userInfo")
            {
                var tier = TierOf(player.LoyaltyPoints);
                // a client without the one-client TRS counts the tiers from 0
                var offset = Features.ContainsValue(OneClientTrsFeature) ? 0 : 1;
                return CommonResult(new
                {
                    currentTierId = tier - offset,
                    nextTierId = tier < Tiers.Length ? tier + 1 - offset : (int?)null,
                    loyaltyPoints = (int)player.LoyaltyPoints,
                    ServerTime = new DateTimeOffset(Clock()).ToUnixTimeSeconds()
                });
            }
            if (route == "lobby/tierv2/info")
            {
                return CommonResult(Tiers.Select((t, i) => new
                {
                    tierId = t.Id,
                    tierName = t.Name,
                    requiredLoyaltyPoints = t.Points,
                    maximumLoyaltyPoints = i + 1 < Tiers.Length ? Tiers[i + 1].Points - 1 : long.MaxValue,
                    tierBenefits = new[]
                    {
                        Benefit(CoinPackagesBenefit, t.Id, t.Packages), Benefit(WelcomeBonusMultiplierBenefit, t.Id, t.WelcomeBonus),
                        Benefit(MegaBonusMultiplierBenefit, t.Id, t.MegaBonus)
                    }
                }).ToArray());
            }
            if (route == "common/event")
            {
                var eventType = Get(request, "eventType");
                if (eventType == null)
                {
                    return CommonError(UnknownCommand);
                }
                return CommonResult(null);
            }
            return null;
        }

        private static object Benefit(int id, int tierId, double value)
        {
            return new { benefitId = id, tierId, active = value != 0, realValue = value, value = value.ToString(System.Globalization.CultureInfo.InvariantCulture) };
        }

        // The status bonus of a login that hands out the welcome bonus: what the player's tier adds to it.
        private double StatusBonus(Player player, double welcomeBonus)
        {
            return welcomeBonus * (Tiers[TierOf(player.LoyaltyPoints) - 1].WelcomeBonus - 1);
        }
    }
}
