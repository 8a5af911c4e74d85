/*
 * Copies line count, bet value and balance from a spin response into a start-of-game DTO.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.MiniGame.SpinMiniGameWin.GameDto;

namespace BRITEVEX.Machines.Slots.Games.Common.MiniGame.SpinMiniGameWin.Converters
{
	public static class StartGameConverter
	{
		public static StartGameDto Convert(SpinResponseEx response)
		{
			return new StartGameDto(response.Bet.Lines, response.Bet.BetValue, response.UserStatus.Balance);
		}
	}
}
