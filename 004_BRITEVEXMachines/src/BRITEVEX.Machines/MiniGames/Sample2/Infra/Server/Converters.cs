/*
 * Maps a server CommonResponse into restore and round DTOs. RestoreConverter reads the amount, the
 * icons and two entries from additionalValues. RoundConverter fills the level amount, win,
 * selection and game-over flag, and adds types, icon values and GhostType only when zIcons is
 * present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.MiniGames.MiniGame264
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            // Each entry is cast with "as" and its elements are converted with Convert.ToInt32; an
            // entry that is not an object[] becomes null, and Select then throws
            // ArgumentNullException.
            return new RestoreDto
            {
                TotalWin = (long) response.amount,
                Selections = (response.additionalValues["RESTORE_CHOISES"] as object[])
                    .Select(v => System.Convert.ToInt32(v))
                    .ToList(),
                SelectedTypes = (response.additionalValues["RESTORE_ICONS"] as object[])
                    .Select(v => System.Convert.ToInt32(v)).ToList(),
                SelectedAmounts = response.icons.ToList()
            };
        }
    }

    public class RoundConverter : ServerConverter<RoundDto>
    {
        public override RoundDto Convert(CommonResponse response)
        {
            var dto = new RoundDto
            {
                LevelAmount = (long) response.levelAmount,
                TotalWin = (long) response.amount,
                UserSelection = response.userSelection,
                IsGameOver = response.GetState() == BonusState.Closed
            };
            // When zIcons is null, Types, Icons and GhostType are left unset.
            if (response.zIcons != null)
            {
                //Array is Object[] but each object is dictionary with Int32 value
                var data = response.zIcons.OfType<Dictionary<string, object>>().ToList();

                // GhostType comes from values at UserSelection when values exist: values [3, 5, 7]
                // with selection 1 give 5. Otherwise it comes from the first dictionary's "value",
                // which needs at least one dictionary in zIcons.
                dto.GhostType = response.values != null
                    ? (int) response.values[dto.UserSelection]
                    : System.Convert.ToInt32(data[0]["value"]);
                dto.Types = response.values;
                dto.Icons = data.Select(i => System.Convert.ToInt32(i["value"])).ToArray();
            }


            return dto;
        }
    }

    public class RoundDto : DtoBase
    {
        public int UserSelection;
        public int GhostType;
        public bool IsGameOver;
        public int[] Types;
    }

    public class RestoreDto : DtoBase
    {
        public List<int> SelectedAmounts;
        public List<int> SelectedTypes;
        public List<int> Selections;
    }
}
