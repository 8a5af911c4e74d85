/*
 * Builds the same step data as BigCityConverter for restore responses. It returns a
 * RestoreBigCityDto with the saved choices and a flag for whether the player already picked in the
 * current round. Icons come from additional values, and a win position is set only in that picked
 * case.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame328
{
    using System;

    using Infra;
    

    using BRITEVEX.Shared.API.Model.GameNRE;

    public class BigCityRestoreConverter : BigCityConverter
    {
        /// <summary>
        /// This does not call the base Convert, so any field added there must also be set here;
        /// Values is left unset.
        /// </summary>
        public override BigCityDto Convert(CommonResponse response)
        {
            // The result is typed as BigCityDto, so callers cast it to read UserSelections and
            // IsUserSelectedInRound. TotalWin follows the same rounded totalWin over jackpot, or
            // amount, rule as the base.
            var result = new RestoreBigCityDto
                             {
                                 Picks =
                                     response.failsCount,
                                 UserSelection =
                                     response
                                     .userSelection,
                                 LevelAmount =
                                     (long)response.levelAmount
                                     ,
                                 RoundIndex =
                                     response
                                     .bonusLevel,
                                 TotalWin =
                                     (long)(response
                                     .totalWin
                                     > 0
                                         ? Math.Round(
                                                 response
                                                     .totalWin
                                                 /
                                                 response
                                                     .jackpot)
                                         : response.amount),
                                 UserSelections =
                                     response.GetAdditionalValues(
                                         "RESTORE_CHOISES"),
                                 IsUserSelectedInRound
                                     =
                                     response.GetAdditionalValue
                                     <
                                     bool
                                     >(
                                         "USER_CHOISE_IN_NEW_LEWEL")
                                 ,
                                 Icons =
                                         response
                                             .GetAdditionalValues(
                                       "RESTORE_ICONS")
                                             .ToArray()
                             };

            // Both the flag and the KEYPOSITION key are needed. If either is missing, WinPosition
            // gets the base's -1, so a saved position is ignored unless the player picked in this
            // round.
            if (result.IsUserSelectedInRound
                && response.additionalValues
                            .ContainsKey("KEYPOSITION"))
            {
                result.WinPosition =
                    System.Convert.ToInt32(
                        response.GetAdditionalValue
                        <
                        object
                        >(
                            "KEYPOSITION"));
            }
            else
            {
                result.WinPosition = -1;
            }

            return result;
        }
    }
}
