/*
 * Turns server CommonResponse objects into the mini-game's DTOs: one converter rebuilds a restored
 * session, one reads a round choice and one reads a single pick. RestoreConverter takes the FAILS
 * list and NUMBER_OF_ROOM from additional values. It rebuilds each earlier pick from the parallel
 * prize and icon arrays, adding a running total.
 */
using NewMinigameEngine.Core;
namespace BRITEVEX.Machines.MiniGames.MiniGame40
{
    using System.Linq;
    using BRITEVEX.Shared.API.Model.GameNRE;
    using Infra;

    public class RestoreConverter: ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var prizes = response.values;
            var icons = response.icons;
            // Each FAILS entry arrives as an object and is converted to int; NUMBER_OF_ROOM later
            // indexes this array, so it must be in range.
            var fails = response.GetAdditionalValue<object[]>("FAILS").Select(System.Convert.ToInt32).ToArray();
            var bonusRoom = System.Convert.ToInt32(response.GetAdditionalValue<object>("NUMBER_OF_ROOM"));
            var pickHistory = new System.Collections.Generic.List<PickDto>();
            // When either array is null or their lengths differ, the history stays empty rather
            // than failing.
            if (prizes != null && icons != null && prizes.Length == icons.Length)
            {
                for (int i = 0; i < icons.Length; i++)
                {
                    var prize = prizes[i];
                    var icon = icons[i];

                    long totalWin = 0;
                    // TotalWin is the sum of prizes up to and including index i; prizes {5, 0, 3}
                    // give totals 5, 5, 8.
                    for (int j = 0; j < i + 1; j++)
                    {
                        totalWin += prizes[j];
                    }
                    pickHistory.Add(new PickDto
                        {
                            Selection = icon,
                            IsWin = prize > 0,
                            LevelAmount = prize,
                            TotalWin = totalWin
                        });
                }
            }

            // The restored choose-round state reuses the per-room fails list as Icons, with the
            // room number as Selection.
            return new RestoreDto
            {
                BonusRoom = bonusRoom,
                ChooseRoundHistory = new ChooseRoundDto
                    {
                        Icons = fails,
                        FailsCount = fails[bonusRoom],
                        Selection = bonusRoom
                    },
                PickHistory = pickHistory.ToArray(),
                FailsCount = fails[bonusRoom]
            };
        }
    }

    public class ChooseRoundConverter: ServerConverter<ChooseRoundDto>
    {
        public override ChooseRoundDto Convert(CommonResponse response)
        {
            // FailsCount is levelAmount with any fraction dropped by the int cast.
            return new ChooseRoundDto
                       {
                           Icons = response.icons,
                           FailsCount = (int) response.levelAmount,
                           Selection = response.userSelection,
                       };
        }
    }

    public class PickConverter: ServerConverter<PickDto>
    {
        public override PickDto Convert(CommonResponse response)
        {
            // A levelAmount of 0.00001 or less counts as no win; the pick is last once bonusState
            // is "CLOSED".
            return new PickDto
                       {
                           TotalWin = (long) response.amount,
                           LevelAmount = (long) response.levelAmount,
                           Icons = response.icons,
                           Selection = response.userSelection,
                           IsWin = response.levelAmount > 0.00001f,
                           IsLast = response.bonusState == "CLOSED"
                       };
        }
    }

    public class RestoreDto: DtoBase
    {
        /// <summary>
        /// In a restore, this equals ChooseRoundHistory.FailsCount, both taken from
        /// fails[bonusRoom].
        /// </summary>
        public int FailsCount;
        public int BonusRoom;
        public ChooseRoundDto ChooseRoundHistory;
        public PickDto[] PickHistory;
    }      
    public class PickDto: DtoBase
    {
        public int Selection;
        public bool IsWin;
        public bool IsLast;
    }
    public class ChooseRoundDto: DtoBase
    {
        public int Selection;
        public int FailsCount;
    }
}
