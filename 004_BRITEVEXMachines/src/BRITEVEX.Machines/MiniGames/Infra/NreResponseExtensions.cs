using NreCommonResponse = BRITEVEX.GameNRE.Model.CommonResponse;

namespace BRITEVEX.Machines.MiniGames.Infra
{
	/// <summary>
	/// ResponseExtensions.GetState for the bonus responses of the GameNRE model (the art engine's bonus requests):
	/// the same reading, of the same fields.
	/// </summary>
	public static class NreResponseExtensions
	{
		public static BonusState GetState(this NreCommonResponse response)
		{
			if (!response.IsOld)
			{
				object restored;
				if (response.additionalValues != null && response.additionalValues.TryGetValue("IS_BONUS_GAME_RESTORED", out restored) && restored is bool && (bool)restored)
					return BonusState.Restored;
				if (!string.IsNullOrEmpty(response.bonusState))
					return response.bonusState == "OPEN" ? BonusState.Open : BonusState.Closed;
				return BonusState.Open;
			}

			if (response.bonus_step_history != null && response.bonus_step_history.Length > 0)
				return BonusState.Restored;
			return response.bonusStateInt == 1 ? BonusState.Closed : BonusState.Open;
		}

		/// <summary>ResponseExtensions.GetAdditionalValue for the GameNRE model: the value of that key as T, default(T) when absent.</summary>
		public static T GetAdditionalValue<T>(this NreCommonResponse response, string key)
		{
			object value;
			if (response.additionalValues != null && response.additionalValues.TryGetValue(key, out value) && value != null)
				return (T)value;
			return default(T);
		}
	}
}
