/*
 * Autospin component that, after base initialisation, detaches ScatterOnParamedEntered from the
 * Scatter state's ParamedEntered event.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.BaseGame.StateMachine.Transitions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Serialization;
using BRITEVEX.Machines.Slots.Common.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.GameAnalytics;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	internal class LoveBoatAutospinComponent : AutospinComponent
	{
		public LoveBoatAutospinComponent(MachinesEventAggregator machinesEventAggregator, BRITEVEX.Shared.Common.Model.GameSession gameSession, RenvatraAnalytics analytics) 
			: base(machinesEventAggregator, analytics)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// This follows base.OnInitialize; in C#, removing a handler that is not attached has
			// no effect.
			StateMachine.Scatter.ParamedEntered -= ScatterOnParamedEntered;
		}
	}
}
