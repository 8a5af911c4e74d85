// Stand-in for the game's servers, the bonuses' settings (bonusservice/getBonusSettings.do): of the bonus types the
// request names, those the server has rules for, each with its values, in the plain form (the answer is the settings
// by type, with no result/service wrapper). The mega bonus's top prize grows with the player's level.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        public const string MegaBonusType = "MEGA_BONUS";
        public const int MegaBonusTopMultiplier = 10;

        private string BonusSettings(Player player, Dictionary<string, string> request)
        {
            var asked = (Get(request, "bonusTypes") ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return Json(asked.Where(type => type == MegaBonusType).Distinct()
                .ToDictionary(type => type, type => (object)new { result = MegaBonusValues(player, type, player.Level) }));
        }
    }
}
