/*
 * Game318 bottom panel, built on the skip-capable panel. It keeps its own reference to the bet
 * manager so it can register three custom blocks: multiplier info, a multiplier changer that uses
 * the panel's sounds, and coins info.
 */
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using ReelsEngine;
namespace BRITEVEX.Machines.Slots.Games.Game318
{
	internal class DiamondLifeBottomPanelComponent : SkipBottomPanelComponent
	{
		/// <summary>
		/// Kept because the custom blocks need the bet manager after construction.
		/// </summary>
		private readonly BetManager _betManager;
		public DiamondLifeBottomPanelComponent(Evtero.Game game,
			BetManager betManager,
			ResourceManager resourceManager,
			UIFactory uiFactory,
			MachinesUIFactory machinesUiFactory,
			IOverlayFactory loadingOverlayFactory,
			GameSession gameSession,
			MachinesEventAggregator machinesEventAggregator,
			AutospinFeature autospinFeature)
			: base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
		{
			_betManager = betManager;
		}
		protected override void RegisterCustomBlocks()
		{
			RegisterBlock(new ShowMultiplierInfoPresenter(BottomPanel, _betManager));
			RegisterBlock(new ChangingMultiplierPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
			RegisterBlock(new ShowCoinsInfoPresenter(BottomPanel, _betManager));
		}
	}
}
