/*
 * Builds a RestoreDto from a server response, reading the FAILS list and NUMBER_OF_ROOM index from
 * its additional values.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame17
{
	using System.Linq;

	using BRITEVEX.Machines.MiniGames.Infra;
	using BRITEVEX.Shared.API.Model.GameNRE;

	/// <summary>
	/// RestoreConverter.
	/// </summary>
	public class RestoreConverter : ServerConverter<RestoreDto>
	{
		/// <summary>
		/// Convert response to dto.
		/// </summary>
		/// <param name="response">Response.</param>
		/// <returns>Restore dto.</returns>
		public override RestoreDto Convert(CommonResponse response)
		{
			var fails = response.GetAdditionalValue<object[]>("FAILS").Select(v => int.Parse(v.ToString()));
			var callSectionIndex = int.Parse(response.GetAdditionalValue<object>("NUMBER_OF_ROOM").ToString());

			// TotalAttempts is the FAILS entry at the room index minus icons already present, e.g.
			// FAILS [5,7,9], room 1, 3 icons gives 7 - 3 = 4; null icons count as 0.
			return new RestoreDto
			{
				Icons = response.icons,
				Values = response.values,
				Sections = fails.ToArray(),
				TotalAttempts = fails.ElementAt(callSectionIndex) - (response.icons?.Count() ?? 0),
				TotalWin = (long)response.amount
			};
		}
	}
}
