/*
 * Adds one stop rule to autospins. When the emerald panel raises ShowEmeraldBonus while autospins
 * are running and the autospin count is set to spin until bonus, autospins stop and an
 * autospin-ended event is logged with the scatter reason.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
	internal class EnchantedOzAutospinComponent : AutospinComponent
	{
		private readonly EnchantedOzEmeraldPanelComponent _emeraldPanelComponent;

		public EnchantedOzAutospinComponent(MachinesEventAggregator machinesEventAggregator , GameSession gameSession, RenvatraAnalytics analytics, EnchantedOzEmeraldPanelComponent emeraldPanelComponent)
			: base(machinesEventAggregator, analytics)
		{
			_emeraldPanelComponent = emeraldPanelComponent;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// The handler is attached after the base initialization.
			_emeraldPanelComponent.ShowEmeraldBonus += EmeraldPanelComponentOnShowEmeraldBonus;
		}

		private void EmeraldPanelComponentOnShowEmeraldBonus(SpinResponseEx spinResponseEx)
		{
			// Both conditions must hold; a bonus during manual play or during a plain counted
			// autospin run leaves autospins as they are.
			if (GameEnvironment.SlotState.IsAutospins && AutospinCount.SpinUntilBonus)
			{
				StopAutospin(true);
				LogAutospinEndedEvent(AutoSpinsFinishReason.scatter);
			}
		}
	}
}
