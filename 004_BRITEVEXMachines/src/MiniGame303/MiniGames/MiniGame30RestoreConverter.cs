/*
 * Converts server responses into the data objects. RestoreConverter first overwrites userSelection
 * and icons from additionalValues, then reuses LampsConverter.Set, so a restored response fills
 * the DTO just as a live lamp pick would.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Ext;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame30
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            // Mutates the response in place; these keys must match those read by MiniGame303.
            response.userSelection = System.Convert.ToInt32(response.additionalValues["NUMBER_OF_ROOM"]);
            // If "FAILS" is not an object[], the as-cast gives null and Select throws.
            response.icons = (response.additionalValues["FAILS"] as object[]).Select(System.Convert.ToInt32).ToArray();

            var dto = new RestoreDto();
            LampsConverter.Set(response, dto);

            // bonusLevel counts from 1, so level 3 becomes SelectedIndex 2.
            dto.SelectedIndex = response.bonusLevel - 1;
            dto.TotalWin = System.Convert.ToInt64(response.amount);

            return dto;
        }
    }
    public class LampsConverter : ServerConverter<LampsDto>
    {
        public override LampsDto Convert(CommonResponse response)
        {
            var dto = new LampsDto();

            Set(response, dto);

            return dto;
        }

        public static void Set(CommonResponse response, LampsDto dto)
        {
            dto.Icons = response.icons;
            dto.PickedLamp = response.userSelection;
        }
    }
    public class GemConverter : ServerConverter<GemDto>
    {
        public override GemDto Convert(CommonResponse response)
        {
            return new GemDto()
            {
                Last = response.bonusState == "CLOSED",
                LevelAmount = System.Convert.ToInt64(response.levelAmount),
                TotalWin = System.Convert.ToInt64(response.amount)
            };
        }
    }
}
