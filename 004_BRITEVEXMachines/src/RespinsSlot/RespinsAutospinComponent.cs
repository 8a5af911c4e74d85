/*
 * Autospin component that skips the base request-on-entered behaviour while the current response
 * still reports respins.
 */
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Shared.Analytics;
#pragma warning disable 108

namespace BRITEVEX.Machines.Slots.RespinsSlot
{
	internal class RespinsAutospinComponent : AutospinComponent
	{
		public RespinsAutospinComponent(BRITEVEX.Machines.MachinesEventAggregator machinesEventAggregator, RenvatraAnalytics analytics) : base(machinesEventAggregator, analytics)
		{
		}

		protected override void MakeRequestOnEntered()
		{
			// A RespinCount of zero or less falls through to the base autospin request.
			if (StateMachine.MakeRequest.CurrentResponse.RespinCount > 0)
				return;

			base.MakeRequestOnEntered();
		}
	}
}
