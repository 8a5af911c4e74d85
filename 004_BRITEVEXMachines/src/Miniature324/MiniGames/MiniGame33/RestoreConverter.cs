/*
 * Rebuilds bonus state after a restore. The band and multipliers come from the response's
 * additional values, and each saved level plus its user choice becomes a RoundDto keyed by
 * musician. Without saved levels or choices, the result is intro-only and has no rounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame33
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            object valueNumberOfRoom, valueMultipliers;
            response.additionalValues.TryGetValue("NUMBER_OF_ROOM", out valueNumberOfRoom);
            response.additionalValues.TryGetValue("MULTIPLIERS", out valueMultipliers);

            var ret = new RestoreDto();
            ret.RestoredMusicians = new Dictionary<MusicianType, RoundDto>();
            // Enum.Parse takes a member name or a number as text and throws on anything else; a
            // missing room value gives Band60S.
            ret.BandType = (valueNumberOfRoom != null)
                ? (BandType) Enum.Parse(typeof (BandType), valueNumberOfRoom.ToString())
                : BandType.Band60S;

            var mult = (valueMultipliers is object[]) ? ((object[]) valueMultipliers) : new object[0];
            // Multipliers that are not an object array give an empty array, and a non-integer
            // element makes int.Parse throw.
            ret.Multipliers = (mult.Any()) ? mult.Select(o => int.Parse(o.ToString())).ToArray() : new int[0];

            ret.IsOnlyIntro = response.savedDataByLevels == null ||
                              !response.savedDataByLevels.Any() ||
                              response.userChoices == null ||
                              !(response.userChoices.Count() > 0);

            if (ret.IsOnlyIntro)
            {
                return ret;
            }

            for (var i = 0; i < response.savedDataByLevels.Count(); i++)
            {
                var commonResponseRound = new RoundDto();
                // Index 0 becomes level 2 for musician 0, and index 1 becomes level 3 for musician
                // 1.
                commonResponseRound.BonusLevel = (LevelType) (byte) (i + 2);
                commonResponseRound.Icons = response.savedDataByLevels[i];
                // Each saved level needs a choice at the same index, and that choice must be a
                // valid position in its icons.
                commonResponseRound.SelectedIndex = response.userChoices[i];
                commonResponseRound.LevelAmount = commonResponseRound.Icons[commonResponseRound.SelectedIndex];
                commonResponseRound.TotalWin = (long) response.amount;
                commonResponseRound.IsWin = commonResponseRound.Icons[commonResponseRound.SelectedIndex] > 0;
                ret.RestoredMusicians.Add((MusicianType) (byte) i, commonResponseRound);
            }
            return ret;
        }
    }
}
