/*
 * Turns a weapon-collecting server response into a BallDto, copying the amounts and icons and
 * choosing the outcome from levelAmount alone. A level amount of -1 or 0 is the only case that
 * also builds DimStates, with one label per icon.
 */
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public class CollectWeaponsConverter : ServerConverter<BallDto>
    {
        #region Overrides of ServerConverter<BallDto>

        public override BallDto Convert(CommonResponse response)
        {
            var result = new BallDto
                {
                    LevelAmount = (int) response.levelAmount,
                    TotalWin = (int) response.amount,
                    Icons = response.icons
                };
            // -1 means an extra life and 0 means a loss; any other level amount counts as won
            // points.
            switch ((int) response.levelAmount)
            {
                case -1:
                    result.BallType = BallDto.BallTypes.WinLife;
                    break;
                case 0:
                    result.BallType = BallDto.BallTypes.Lose;
                    break;
                default:
                    result.BallType = BallDto.BallTypes.WinPoints;
                    break;
            }

            // This test matches exactly the WinLife and Lose cases above, so point wins never get
            // dim labels.
            if (result.LevelAmount == 0 || result.LevelAmount == -1)
            {
                if (response.icons != null)
                {
                    result.DimStates = new List<FastString>();
                    // Each icon maps to a label, e.g. icons {0, 5, -1} give "dim_wolf",
                    // "dim_digit", "dim_weapon".
                    foreach (var icon in response.icons)
                    {
                        switch (icon)
                        {
                            case 0:
                                result.DimStates.Add("dim_wolf");
                                break;
                            case -1:
                                result.DimStates.Add("dim_weapon");
                                break;
                            default:
                                result.DimStates.Add("dim_digit");
                                break;
                        }
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
