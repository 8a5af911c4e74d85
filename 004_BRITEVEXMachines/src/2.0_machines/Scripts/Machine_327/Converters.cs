/*
 * Turn a server CommonResponse into the mini-game DTOs. Init copies the response values as
 * Amounts. Restore also rebuilds earlier picks from two additional-value lists, pairing them by
 * position. Round decodes the current pick from levelAmount, and once icons are present it marks
 * the game finished and lists every result. The ToWinType extension maps an item index to its
 * kind: -1 is a multiplier, 0 is lightning, and any other value is a creature.
 */
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame327
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var dto = new RestoreDto();
            dto.Amounts = response.values;
            
            // A missing choices list falls back to an empty list, so AllResults becomes an empty
            // array. Otherwise winIcons is read at each choice's position and must be at least as
            // long.
            var bonusSelections = response.GetAdditionalValues("RESTORE_CHOISES") ?? new System.Collections.Generic.List<int>();
            var winIcons = response.GetAdditionalValues("RESTORE_ICONS");
            dto.AllResults = bonusSelections.Select((p, i) => new PickResult { Selection = p, WinItemIndex = winIcons[i], WinType = winIcons[i].ToWinType() }).ToArray();
            
            return dto;
        }
    }
    
    public class InitConverter : ServerConverter<InitDto>
    {
        public override InitDto Convert(CommonResponse response)
        {
            return new InitDto
            {
                Amounts = response.values
            };
        }
    }
    
    public class RoundConverter : ServerConverter<RoundDto>
    {
        public override RoundDto Convert(CommonResponse response)
        {
            var dto = new RoundDto();
            
            // levelAmount is cast to int, so a value of -1 gives WinItemIndex -1 and
            // WinType.Multiplier.
            dto.CurrentResult = new PickResult { WinItemIndex = (int)response.levelAmount, WinType = ((int)response.levelAmount).ToWinType() };
            // Amounts are filled only for multiplier picks; for other picks they stay null.
            if (dto.CurrentResult.WinType == WinType.Multiplier) {
                dto.Amounts = response.values;
            }
            
            // A non-null icons array is what marks the round as finished.
            dto.Finished = response.icons != null;
            if (dto.Finished) {
                dto.AllResults = response.icons.Select(p => new PickResult { WinItemIndex = p, WinType = p.ToWinType() }).ToArray();
                // Only a bonusFinishType above 1 sets WinAll: 2 gives true, while 1 or 0 gives
                // false.
                dto.WinAll = response.bonusFinishType > 1;
            }
            
            return dto;
        }
    }

	public static class Utils 
    {
        /// <summary>
        /// Any index other than -1 and 0, such as 5, falls to the default case and returns
        /// Creature.
        /// </summary>
        public static WinType ToWinType(this int o) {
            switch (o) {
                case -1: return WinType.Multiplier;
                case 0: return WinType.Lightning;
                default: return WinType.Creature;
            }
        }
    }
}
