/*
 * Turns a Don start response into a MultiplyWinResponse by mapping its inner Don object with the
 * second overload, then marking the result as a start and not a restore.
 */
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;

namespace BRITEVEX.Machines.Networking.Providers
{
	internal class OreMultiplyWinStartProvider : IProvider<DonStartResponse, MultiplyWinResponse>
	{
		public MultiplyWinResponse ConvertObject(DonStartResponse obj)
		{
			var res = ConvertObject(obj.don_object);
			res.Start = true;
			res.Restored = false;
			return res;
		}

		public MultiplyWinResponse ConvertObject(DonObject obj)
		{
			return new MultiplyWinResponse
			{
				CardsArray = obj.cards_array,
				Balance = obj.don_balance,
				Multipliers = obj.don_game_multiplayers,
				GameType = obj.don_game_type,
			};
		}
	}
}
