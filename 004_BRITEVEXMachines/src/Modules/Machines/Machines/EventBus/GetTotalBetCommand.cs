/*
 * Answers a total-bet query from the event bus by resolving BetManager from the Autofac scope and
 * setting its TotalBet as the command result; the parameter is ignored.
 */
using System.Threading.Tasks;
using Autofac;
using Core.Utils;
using EventBus.Extensions.Commands;

namespace BRITEVEX.Machines.EventBus
{
	public class GetTotalBetCommand : EventBusCommand<object>
	{
		#region Dependents

		public readonly ILifetimeScope _scope;

		#endregion

		public GetTotalBetCommand(ResponseWithTopic responseWithTopic, global::EventBus.IEventBusService busService, ILifetimeScope scope)
				: base(responseWithTopic, busService)
		{
			_scope = scope;
		}
		protected override Task ProcessCommand(object param)
		{
			var betManager = _scope.Resolve<BetManager>();
			Result = betManager.TotalBet;
			return TaskUtils.CompletedTask;
		}
	}
}
