/*
 * Autospin component that skips its base request handling on both entering and entered whenever
 * the state machine's current response is a respin, and otherwise runs the base behaviour
 * unchanged.
 */
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Respin
{
	internal class RespinAutospinComponent : AutospinComponent
	{
		public RespinAutospinComponent(MachinesEventAggregator machinesEventAggregator, GameSession gameSession, RenvatraAnalytics analytics) : base(machinesEventAggregator, analytics)
		{
		}

		protected override void MakeRequestOnEntering()
		{
			// Both overrides test the same current response, so a respin bypasses both base steps
			// together rather than only one of them.
			if (RespinUtils.IsRespin(this.StateMachine.MakeRequest.CurrentResponse))
			{
				return;
			}
			base.MakeRequestOnEntering();
		}

		protected override void MakeRequestOnEntered()
		{
			if (RespinUtils.IsRespin(this.StateMachine.MakeRequest.CurrentResponse))
			{
				return;
			}
			base.MakeRequestOnEntered();
		}
	}
}
