/*
 * Adds a skip control to this game's progress-panel bottom panel. The component keeps the progress
 * panel it is given and, after the standard blocks are registered, registers one extra spin block
 * that wraps that panel so a skip can reach its animation.
 */
using Evtero;
using SYDENOR.Common.Resources;
using SYDENOR.Common.Networking;
using SYDENOR.Common.Logging;
using BRITEVEX.Shared;
using BRITEVEX.Machines.UI;
using Evtero.Actions;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game326
{
	internal class PagodaBeautiesProgressPanelBottomPanelComponent : ProgressPanelBottomPanelComponent
	{
		private readonly PagodaBeautiesProgressPanelComponent _progressPanel;

		public PagodaBeautiesProgressPanelBottomPanelComponent( Game game,BetManager betManager,
															  ResourceManager resourceManager, UIFactory uiFactory,
															  MachinesUIFactory machinesUIFactory,
															  IOverlayFactory loadingOverlayFactory,
															  GameSession gameSession, MachinesEventAggregator machinesEventAggregator,
															  AutospinFeature autospinFeature,
															  PagodaBeautiesProgressPanelComponent progressPanel )
			: base(game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession,
				  machinesEventAggregator, autospinFeature )
		{
			_progressPanel = progressPanel;
		}

		protected override void RegisterPanelBlocks()
		{
			// Base registration runs first, so the skip block is registered after the standard
			// blocks.
			base.RegisterPanelBlocks();
			// The presenter gets the progress panel to act on, and the same BottomPanel is passed
			// for both of its panel parameters.
			RegisterSpinBlock( new PagodaBeautiesProgressPanelSkipPresenter(ItemFactory, _progressPanel, BottomPanel, BottomPanel) );
		}
	}
}
