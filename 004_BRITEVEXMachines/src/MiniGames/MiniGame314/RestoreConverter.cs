/*
 * Turns a CommonResponse into MiniGame314 DTOs. BeerConverter handles a single step, and
 * RestoreConverter rebuilds a game already in progress.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame314
{
    public class BeerConverter : ServerConverter<BeerDto>
    {
        private const int FailsCountMax = 3;

        /// <summary>
        /// Finished is set when failsCount equals 3, and also whenever the response carries more
        /// than one icon, which are then copied. So failsCount 1 with five icons still gives
        /// Finished true, while a single icon is ignored.
        /// </summary>
        public override BeerDto Convert(CommonResponse response)
        {
            var dto = new BeerDto()
            {
                LevelAmount = (long) response.levelAmount,
                TotalWin = (long) response.amount,
                SelectedIndex = response.userSelection,
                FailsCount = response.failsCount,
                Finished = response.failsCount == FailsCountMax,
            };

            if (response.icons != null && response.icons.Length > 1)
            {
                dto.Finished = true;
                dto.Icons = response.icons;
            }

            return dto;
        }
    }

    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            // The defaults describe a game with no revealed icons: RandomIndex -1 and empty lists.
            // Choices and the random index are read only once icons exist, and RandomIndex stays
            // -1 when RANDOM_INDEX is absent.
            var dto = new RestoreDto()
            {
                FailsCount = response.failsCount,
                RandomIndex = -1,
                TotalWin = (long) response.amount,
                Icons = new int[0],
                SelectedIndexes = new List<int>()
            };

            if (response.icons != null && response.icons.Any())
            {
                dto.Icons = response.icons;
                dto.SelectedIndexes = response.userChoices.ToList();

                if (response.additionalValues != null && response.additionalValues.ContainsKey("RANDOM_INDEX"))
                {
                    dto.RandomIndex = System.Convert.ToInt32(response.additionalValues["RANDOM_INDEX"]);
                }
            }

            return dto;
        }
    }
}
