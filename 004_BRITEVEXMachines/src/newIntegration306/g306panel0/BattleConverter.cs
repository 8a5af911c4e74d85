/*
 * Turns a battle-round server response into a BallDto, copying the level and total amounts and
 * reading one chosen value to classify the pick. Only a value of 1 or -1 counts as a loss, and
 * only then are the icons copied and one dim label built for every entry of the response values.
 */
using System.Collections.Generic;
using Evtero;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Shared.API.Model.GameNRE;

namespace BRITEVEX.Machines.MiniGames.MiniGame306Sample
{
    public class BattleConverter : ServerConverter<BallDto>
    {
        #region Overrides of ServerConverter<BallDto>

        public override BallDto Convert(CommonResponse response)
        {
            var result = new BallDto
                {
                    LevelAmount = (int) response.levelAmount,
                    TotalWin = (int) response.amount
                };
            // A single-entry values array is used as it is, whatever the user selected; otherwise
            // userSelection indexes the array, e.g. values {3, 1, -1} with selection 1 gives 1.
            var value = response.values.Length == 1
                            ? response.values[0]
                            : response.values[response.userSelection];
            // With 1 the wolf loses and with -1 the person loses; every other number, including 0,
            // is a points win.
            switch (value)
            {
                case 1:
                    result.BallType = BallDto.BallTypes.WolfLose;
                    break;
                case -1:
                    result.BallType = BallDto.BallTypes.PersonLose;
                    break;
                default:
                    result.BallType = BallDto.BallTypes.WinPoints;
                    break;
            }

            // For a points win, Icons and DimStates keep their defaults.
            if (result.BallType == BallDto.BallTypes.WolfLose || result.BallType == BallDto.BallTypes.PersonLose)
            {
                if (response.icons != null)
                {
                    result.Icons = response.icons;
                    result.DimStates = new List<FastString>();
                    // This loops over response.values, not icons, so there is one label per value:
                    // 0 gives "dim_0", -1 gives "dim_-1", and anything else gives "dim_1".
                    foreach (var icon in response.values)
                    {
                        switch (icon)
                        {
                            case 0:
                                result.DimStates.Add(string.Format("dim_{0}", 0));
                                break;
                            case -1:
                                result.DimStates.Add("dim_-1");
                                break;
                            default:
                                result.DimStates.Add(string.Format("dim_{0}", 1));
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
