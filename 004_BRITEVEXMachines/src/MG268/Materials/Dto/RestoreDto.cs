/*
 * Turns a CommonResponse from the server into this minigame's typed results: a start result
 * carrying the values array, a single pick, and a restore state that pairs the values with the
 * pick history. Restore reuses the pick conversion for each history step, so a change to
 * PickConverter also changes restored history.
 */
using System.Linq;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame268
{
    public class RestoreConverter : ServerConverter<RestoreDto>
    {
        public override RestoreDto Convert(CommonResponse response)
        {
            var pickConverter = new PickConverter();
            // One PickConverter serves every bonus_step_history entry, so History holds one
            // PickDto per entry in the same order; a null history makes Select throw
            // ArgumentNullException.
            var dto = new RestoreDto
                          {
                              Values = response.values,
                              History =
                                  response.bonus_step_history.Select(h => pickConverter.Convert(h)).ToArray()
                          };
            return dto;
        }
    }

    public class PickConverter : ServerConverter<PickDto>
    {
        public override PickDto Convert(CommonResponse response)
        {
            // TotalWin, Icons and LevelAmount are not declared on PickDto in this file, so they
            // are members inherited from DtoBase.
            var dto = new PickDto
                          {
                              TotalWin = (long) response.amount,
                              Icons = response.icons,
                              LevelAmount = (long) response.levelAmount,
                              Selection = response.userSelection
                          };

            return dto;
        }
    }

    public class StartConverter : ServerConverter<StartDto>
    {
        public override StartDto Convert(CommonResponse response)
        {
            var dto = new StartDto
                          {
                              Values = response.values
                          };

            return dto;
        }
    }

    /// <summary>
    /// RestoreDto and StartDto both implement IValuesDto through their Values property, so code
    /// typed against that interface reads the values from either.
    /// </summary>
    public class RestoreDto : DtoBase, IValuesDto
    {
        #region Dynamic

        public int[] Values { get; set; }

        public PickDto[] History;

        #endregion
    }

    public class StartDto : DtoBase, IValuesDto
    {
        #region Dynamic

        public int[] Values { get; set; }

        #endregion
    }

    public class PickDto : DtoBase
    {
        #region Dynamic

        public int Selection;

        #endregion
    }
}
