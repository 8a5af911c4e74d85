/*
 * Turns a Don collect response into a MultiplyWinResponse with only the balance and Collect set;
 * cards and multipliers stay null.
 */
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared.API.Model.Game;

namespace BRITEVEX.Machines.Networking.Providers
{
	internal class OreMultiplyWinCollectProvider : IProvider<DonCollectResponse, MultiplyWinResponse>
	{
		public MultiplyWinResponse ConvertObject(DonCollectResponse obj)
		{
			return new MultiplyWinResponse
			{
				Balance = obj.balance,
				Collect = true
			};
		}
	}
}
