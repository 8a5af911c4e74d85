/*
 * Rebuilds the saved state of a game in progress from a CommonResponse. The comma-separated
 * STATE_ITEMS value supplies both the player ids and the color digits. When additionalIcons is
 * non-empty, icons and additionalIcons are turned into a single RoundDto of lane results.
 */
using System;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame37
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var dto = new RestoreDto();

            var playerColors = response.GetAdditionalValue<string>("STATE_ITEMS");
            var colorsValues = playerColors.Split(',');
            dto.PlayerIds = colorsValues;
            // Colors are read from the first comma-separated entry, one digit per player: "31524"
            // gives [3,1,5,2,4]. That means PlayerIds[0] holds the color string rather than an id,
            // and int.Parse throws on any non-digit character.
            dto.Colors = colorsValues[0].ToCharArray().Select(c => int.Parse(c.ToString())).ToArray();

            dto.RoundResults = new System.Collections.Generic.List<RoundDto>();
            dto.BonusLevel = response.bonusLevel;
            if (response.additionalIcons != null && response.additionalIcons.Length > 0)
            {
                var levelData = new RoundDto();
                var bonusAmounts = response.additionalIcons.Select(System.Convert.ToInt32).ToArray();
                levelData.Results = new PlayerResult[response.icons.Length];
                for (var i = 0; i < response.icons.Length; ++i)
                {
                    levelData.Results[i] = new PlayerResult(i, response.icons[i], bonusAmounts[response.icons[i]]);
                }

                dto.RoundResults.Add(levelData);
            }

            return dto;
        }
    }
}
