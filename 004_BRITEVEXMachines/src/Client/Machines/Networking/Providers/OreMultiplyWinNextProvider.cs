/*
 * Turns a Don next response into a MultiplyWinResponse with the cards and Don balance, Start and
 * Restored false; Multipliers and GameType stay unset.
 */
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;

namespace BRITEVEX.Machines.Networking.Providers
{
	internal class OreMultiplyWinNextProvider : IProvider<DonNextResponse, MultiplyWinResponse>
	{
		public MultiplyWinResponse ConvertObject(DonNextResponse obj)
		{
			return new MultiplyWinResponse
			{
				CardsArray = obj.cards_array,
				Balance = obj.don_balance,
				Start = false,
				Restored = false,
			};
		}
	}
}
