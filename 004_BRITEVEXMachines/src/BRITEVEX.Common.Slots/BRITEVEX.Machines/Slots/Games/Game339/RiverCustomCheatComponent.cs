/*
 * Adds this game's three surprise bonuses to the cheat configuration as labelled entries;
 * construction and everything else come from CustomCheatComponent.
 */
using Evtero;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.CustomCheat;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
	internal class RiverCustomCheatComponent : CustomCheatComponent
	{
		public RiverCustomCheatComponent(Game game, IGameApi gameApi, IOverlayFactory loadingOverlayFactory, UIFactory uiFactory, ResourceManager resourceManager, MachinesEventAggregator machinesEventAggregator, CustomCheatGameDirectory gameDirectory, GameStateMachineComponent gameStateMachineComponent, GameSession gameSession)
			: base(game, gameApi, loadingOverlayFactory, uiFactory, resourceManager, machinesEventAggregator, gameDirectory, gameStateMachineComponent, gameSession)
		{
		}

		/// <summary>
		/// Uses the same RiverCommon codes that RiverFeatureSwitcherComponent compares spin
		/// surprise types against, so each entry matches a feature the switcher can select.
		/// </summary>
		protected override void AddSpecificConfigs(SpecificCheatConfigs specificCheatConfigs)
		{
			specificCheatConfigs.AddSurpiseBonus(RiverCommon.SurpriseTypeBrilliant, "Brilliant");
			specificCheatConfigs.AddSurpiseBonus(RiverCommon.SurpriseTypeRandomWild, "Random Wild");
			specificCheatConfigs.AddSurpiseBonus(RiverCommon.SurpriseTypeMultiplier, "Multiplier");
		}
	}
}
