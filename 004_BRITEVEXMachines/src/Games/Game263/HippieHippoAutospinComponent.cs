/*
 * Extends the standard autospin behaviour with one extra stop condition. It hooks the scatter
 * state's entry, and when a spin-until-bonus autospin run lands a mini bonus, it stops autospins
 * and logs the matching finish reason.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game263
{
	internal class HippieHippoAutospinComponent : AutospinComponent
	{
		public HippieHippoAutospinComponent(MachinesEventAggregator machinesEventAggregator, GameSession gameSession,
			RenvatraAnalytics analytics) :
			base(machinesEventAggregator, analytics)
		{
		}

		protected override void OnInitialize()
		{
			// Base initialization runs first so the standard autospin handling stays in place
			// alongside the extra handler.
			base.OnInitialize();

			StateMachine.Scatter.ParamedEntering += ScatterOnParamedEntering;
		}

		private void ScatterOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
		{
			// All three must hold: autospins are running, the run was set to stop at a bonus, and
			// the response entering the scatter state is a mini bonus.
			if (GameEnvironment.SlotState.IsAutospins && AutospinCount.SpinUntilBonus && current.IsMiniBonus)
			{
				StopAutospin(true);
				LogAutospinEndedEvent(AutoSpinsFinishReason.SpinUntilBonusTriggered);
			}
		}
	}
}
