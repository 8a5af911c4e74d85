/*
 * Handles a bet-change request from the event bus. It resolves the bet calculator from the Autofac
 * scope, moves the total bet up or down toward the requested value, and completes synchronously.
 */
using System.Threading.Tasks;
using Autofac;
using Core.Utils;
using EventBus;
using EventBus.Extensions.Commands;
using BRITEVEX.Jackpot.API.Parameters;
using BRITEVEX.Machines.Bind;

namespace BRITEVEX.Machines.EventBus
{
	public class ChangeTotalBetCommand : EventBusCommand<ChangeTotalBetParams>
	{
		#region Dependents

		public readonly ILifetimeScope _scope;

		#endregion

		public ChangeTotalBetCommand(ResponseWithTopic responseWithTopic, IEventBusService busService, ILifetimeScope scope)
				: base(responseWithTopic, busService)
		{
			_scope = scope;
		}

		protected override Task ProcessCommand(ChangeTotalBetParams param)
		{
			var betChanger = _scope.Resolve<IBetCalculator>();
			// HigherOrEqual picks the direction, and DecreaseLine is passed on only when lowering.
			if (param.HigherOrEqual)
			{
				betChanger.ChangeTotalBetHigherOrEqualThen(param.Bet);
			}
			else
			{
				betChanger.ChangeTotalBetLowerOrEqualThen(param.Bet, param.DecreaseLine);
			}
			return TaskUtils.CompletedTask;
		}
	}
}
