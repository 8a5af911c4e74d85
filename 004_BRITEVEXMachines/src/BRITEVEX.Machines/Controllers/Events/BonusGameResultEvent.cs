/*
 * Immutable event carrying a finished bonus game's outcome. It holds the bonus id, the win amount
 * and win type, the last bonus and scatter responses, and a cancellation token passed along with
 * them. All values are fixed at construction.
 */
using System.Threading;
using Core.Controllers.Infra.Events;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Controllers.Events
{
	public class BonusGameResultEvent : IEvent
	{
		public readonly int BonusId;

		public readonly double WinAmount;

		public readonly WinType WinType;

		public readonly CommonResponse LastBonusResponse;

		public readonly SpinMiniGameWinResponse LastScatterResponse;

		public readonly CancellationToken StopToken;

		public BonusGameResultEvent(int bonusId, double winAmount, WinType winType, CommonResponse lastBonusResponse, SpinMiniGameWinResponse lastScatterResponse, CancellationToken stopToken)
		{
			BonusId = bonusId;
			WinAmount = winAmount;
			WinType = winType;
			LastBonusResponse = lastBonusResponse;
			LastScatterResponse = lastScatterResponse;
			StopToken = stopToken;
		}
	}
}
