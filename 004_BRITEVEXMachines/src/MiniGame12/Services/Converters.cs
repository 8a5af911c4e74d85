/*
 * Converts server CommonResponse objects into the bonus DTOs. RestoreConverter rebuilds a session
 * from recorded choices and additionalValues. The shared GetPickType rule turns icon amounts into
 * Win, Lose or BigWin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame12
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var history = new List<PickDto>();
            if (response.userChoices != null)
            {
                // Choice i indexes into the icon amounts of level i, so savedDataByLevels must
                // have at least as many entries as userChoices.
                for (var i = 0; i < response.userChoices.Length; i++)
                {
                    var userChoice = response.userChoices[i];
                    var icons = response.savedDataByLevels[i];
                    var amount = icons[userChoice];
                    var type = PickConverter.GetPickType(amount);
                    // LevelAmount is the chosen amount for a Win and otherwise the sum of the
                    // positive icons. With icons [0, 5, -1, 3], choice 2 picks -1 (BigWin) and
                    // gives 5 + 3 = 8, while choice 1 gives Win and 5.
                    history.Add(new PickDto
                    {
                        Icons = icons,
                        Selection = userChoice,
                        TotalWin = (long) response.amount,
                        LevelAmount = type == PickDto.PickType.Win ? amount : icons.Where(o => o > 0).Sum(),
                        PickTypes = icons.Select(PickConverter.GetPickType).ToArray()
                    });
                }
            }
            // Both NUMBER_OF_ROOM and ADDITIONAL_ITEMS must be present in additionalValues.
            var bonusInfo = response.additionalValues;
            return new RestoreDto
            {
                BonusRoom = System.Convert.ToInt32(bonusInfo["NUMBER_OF_ROOM"]),
                CardIndexes = GetRandFrame(System.Convert.ToString(bonusInfo["ADDITIONAL_ITEMS"])),
                TotalWin = (long) response.amount,
                History = history.ToArray()
            };
        }


        /// <summary>
        /// The method strips braces and quotes, keeps the text after the first colon, strips
        /// brackets and parses the comma-separated integers, so {"k":[3,1,2]} becomes [3, 1, 2]; an
        /// empty list parses "" and throws FormatException.
        /// </summary>
        private static int[] GetRandFrame(string info)
        {
            var randLines = info.Replace("{", "").Replace("}", "").Replace("\"", "").Split(':')[1];
            var rand = randLines.Replace("[", "").Replace("]", "").Split(',');
            var frames = new List<int>(rand.Length);
            frames.AddRange(rand.Select(int.Parse));
            return frames.ToArray();
        }

    }

    public class ChooseRoomConverter : ServerConverter<ChooseRoomDto>
    {
        public override ChooseRoomDto Convert(CommonResponse response)
        {
            return new ChooseRoomDto();
        }
    }

    public class PickConverter : ServerConverter<PickDto>
    {
        public override PickDto Convert(CommonResponse response)
        {
            return new PickDto
            {
                Icons = response.icons,
                LevelAmount = (long) response.levelAmount,
                TotalWin = (long) response.amount,
                PickTypes = response.icons.Select(GetPickType).ToArray(),
                Selection = response.userSelection
            };
        }

        /// <summary>
        /// An amount of 0 maps to Lose, -1 maps to BigWin, and any other value, including other
        /// negatives, maps to Win.
        /// </summary>
        public static PickDto.PickType GetPickType(int amount)
        {
            switch (amount)
            {
                case 0:
                    return PickDto.PickType.Lose;
                case -1:
                    return PickDto.PickType.BigWin;
                default:
                    return PickDto.PickType.Win;
            }
        }
    }
}
