/*
 * Builds a Restore334Dto from a server CommonResponse for resuming a 334 round, first reading
 * optional entries from the response's additionalValues dictionary, then copying the same base
 * fields that MiniGame334Converter copies. A key that is absent or holds null leaves its DTO
 * member at its default: false for the flag and null for each list.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame334
{
    using System;
    using System.Linq;
    using BRITEVEX.Machines.MiniGames.Infra;

    using BRITEVEX.Shared.API.Model.GameNRE;

    /// <summary>
    /// The 334 mini game restore dto converter
    /// </summary>
    public class MiniGame334RestoreConverter : ServerConverter<Restore334Dto>
    {
        /// <summary>
        /// The convert method
        /// </summary>
        /// <param name="response">
        /// The response.
        /// </param>
        /// <returns>
        /// The <see cref="Restore334Dto"/>.
        /// </returns>
        public override Restore334Dto Convert(CommonResponse response)
        {
            var result = new Restore334Dto();

            object value;
            // Only a boxed bool is accepted; any other type leaves UserNeedToChooseSkullOnRestore
            // false.
            if (response.additionalValues.TryGetValue("USER_CHOISE_IN_NEW_LEWEL", out value) && value != null && value is bool)
            {
                result.UserNeedToChooseSkullOnRestore = (bool)value;
            }

            if (response.additionalValues.TryGetValue("ADDITIONAL_ITEMS", out value) && value != null)
            {
                // The entry is read as an object array and each element is passed through
                // Convert.ToInt32, so boxed numeric types such as long become int, e.g. a boxed 3L
                // becomes 3.
                result.SelectedSkullIndexes = (response.additionalValues["ADDITIONAL_ITEMS"] as object[]).Select(System.Convert.ToInt32).ToList();
            }

            if (response.additionalValues.TryGetValue("BONUS_ROUND", out value) && value != null)
            {
                result.SelectedSkullValues = (response.additionalValues["BONUS_ROUND"] as object[]).Select(System.Convert.ToInt32).ToList();
            }

            if (response.additionalValues.TryGetValue("RESTORE_CHOISES", out value) && value != null)
            {
                result.SelectedItemIndexes = (response.additionalValues["RESTORE_CHOISES"] as object[]).Select(System.Convert.ToInt32).ToList();
            }

            if (response.additionalValues.TryGetValue("RESTORE_ICONS", out value) && value != null)
            {
                result.SelectedItemValues = (response.additionalValues["RESTORE_ICONS"] as object[]).Select(System.Convert.ToInt32).ToList();
            }


            // IsFinished is true only when GetState reports BonusState.Closed; amounts are
            // narrowed by explicit casts.
            result.Icons = response.icons;
            result.Values = response.values;
            result.UserSelection = response.userSelection;
            result.BonusLevel = response.bonusLevel;
            result.LevelAmount = (long)response.levelAmount;
            result.TotalWin = (long)response.totalWin;
            result.Amount = (int)response.amount;
            result.IsFinished = response.GetState() == BonusState.Closed;

            return result;
        }
    }
}
