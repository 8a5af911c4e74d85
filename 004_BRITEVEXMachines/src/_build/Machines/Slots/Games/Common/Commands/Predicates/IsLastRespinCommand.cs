/*
 * Treats the respin as the last one when the response's feature triggers contain any entry of win
 * type FeatureReset.
 */
using System.Linq;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates
{
	public class IsLastRespinCommand : ICommandWithResult<bool>
	{
		private readonly SpinResponseEx _response;
		private bool _result;

		public IsLastRespinCommand(SpinResponseEx response)
		{
			_response = response;
		}

		public void Execute()
		{
			// Any stops at the first match; an empty trigger list gives false.
			_result = _response.FeaturesTrigger.ByWinType(FeaturesType.FeatureReset).Any();
		}

		public bool Result => _result;
	}
}
