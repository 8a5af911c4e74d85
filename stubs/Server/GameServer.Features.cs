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
            // the bonus panel's bonuses and the hourly bonus's promotions
            { "LottoBonus", 81 }, { "MiniGameAfterPurchase", 72 }, { "MiniGameAfterPersonalOffer", 168 },
            { "BoostMeCoins", 302 }, { "IsBoostMeEnabled", 302 },
            { "Hr3", 301 }, { "HourlyXWhenShareForMoreMinutes", 301 },
            // the lobby's visual flags
            { "LuckySpinOffer", 169 }, { "LuckySpin", 169 }, { "PiggyBank_PiggyGaugeOnLobby", 170 }, { "PurchaseCoins_MGAP_Indication", 171 },
            { "POCrossOutDiscount", 119 }, { "POCrossOutQuantity", 120 }, { "PersonalOfferBonusInfo", 120 },
            { "POCustomButtonText", 166 }, { "PersonalOfferAcceptNowButton", 166 }, { "PiggyBankCap", 79 }, { "LucyBonus", 90 },
            { "AutomaticGameRestore", 178 }, { "LightitoPacks", 303 }, { "MachinesCleaner", 7 },
            { "Reminders", 4 }, { "Boosters", 154 }, { "InviteFriendsSendGiftsTriggers", 126 },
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
