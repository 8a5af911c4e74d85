// Stand-in for the game's servers, the lobby's features (lobby/v2/features): of the features the request names, those
// the server has switched on, each by the id the client reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        // The features switched on for every player: the client's name for each (any of its names) and its id.
        public Dictionary<string, int> Features { get; } = new Dictionary<string, int>(StringComparer.Ordinal)
        {
            { "SpecialBonus", 3 }, { "HourlyBonusAvailable", 3 },
            { "PiggyBank", 78 }, { "PersonalOffers", 20 },
            { "CollectAllFunctionality", 133 }, { "GiftsCollectAll", 133 },
            { "Tournamania", 5 }, { "Tournaments", 5 },
            { "Loyalty", 2 }, { "BuyUnlockMachine", 13 },
            { "SlotoClassic", 6 }, { "SlotoClassicRoom", 6 }, { "ClassicRoom", 76 }, { "FeatureClassicRoom", 76 },
        };

        private string FeaturesAsked(Dictionary<string, string> request)
        {
            var asked = (Get(request, "features") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return CommonResult(asked.Where(Features.ContainsKey).Select(name => Features[name]).Distinct()
                .Select(id => new { featureId = id }).ToArray());
        }
    }
}
