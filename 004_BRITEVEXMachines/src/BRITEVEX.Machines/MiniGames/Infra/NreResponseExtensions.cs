/*
 * Reads the bonus state and extra values from a game response, and handles two response formats
 * chosen by IsOld.
 */
using NreCommonResponse = BRITEVEX.GameNRE.Model.CommonResponse;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	public static class NreResponseExtensions
	{
		public static BonusState GetState(this NreCommonResponse response)
		{
			// New format: a true IS_BONUS_GAME_RESTORED flag wins. Otherwise bonusState "OPEN"
			// maps to Open, any other text maps to Closed, and an empty value means Open.
			if (!response.IsOld)
			{
				object restored;
				if (response.additionalValues != null && response.additionalValues.TryGetValue("IS_BONUS_GAME_RESTORED", out restored) && restored is bool && (bool)restored)
					return BonusState.Restored;
				if (!string.IsNullOrEmpty(response.bonusState))
					return response.bonusState == "OPEN" ? BonusState.Open : BonusState.Closed;
				return BonusState.Open;
			}

			// Old format: any step history means Restored; otherwise a bonusStateInt of 1 is
			// Closed and every other value is Open.
			if (response.bonus_step_history != null && response.bonus_step_history.Length > 0)
				return BonusState.Restored;
			return response.bonusStateInt == 1 ? BonusState.Closed : BonusState.Open;
		}

		/// <summary>
		/// Returns default(T) when the map is missing, the key is absent or the value is null. A
		/// stored value of another type makes the cast throw.
		/// </summary>
		public static T GetAdditionalValue<T>(this NreCommonResponse response, string key)
		{
			object value;
			if (response.additionalValues != null && response.additionalValues.TryGetValue(key, out value) && value != null)
				return (T)value;
			return default(T);
		}
	}
}
