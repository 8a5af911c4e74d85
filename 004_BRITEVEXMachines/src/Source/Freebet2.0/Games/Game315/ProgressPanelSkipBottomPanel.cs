/*
 * Extends the progress panel's bottom panel with a SkipButtonPresenter. The presenter is built in
 * OnInitialize over BottomPanel, which fills both of its first two parameters, and over the event
 * aggregator saved by the constructor. LuckyDerbyProgressPanelComponent subscribes to its
 * SkipTriggered event and enables or disables it through the bottom-panel action lists.
 */
using Evtero.Ext;
using BRITEVEX.Machines.Networking;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.FreeFallSlot.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Sounds;
using SYDENOR.Common.Resources;
using SYDENOR.Shared.Sound;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	internal class ProgressPanelSkipBottomPanelComponent : ProgressPanelBottomPanelComponent
	{
		private readonly MachinesEventAggregator _aggregator;

		/// <summary>
		/// This property is null until OnInitialize runs, so it must not be read earlier.
		/// </summary>
		public SkipButtonPresenter SkipButtonPresenter { get; private set; }

		public ProgressPanelSkipBottomPanelComponent(Evtero.Game game, BetManager betManager, ResourceManager resourceManager,
			UIFactory uiFactory, MachinesUIFactory machinesUIFactory,
			IOverlayFactory loadingOverlayFactory, GameSession gameSession,
			MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(game,
			betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession,
			machinesEventAggregator, autospinFeature)
		{
			_aggregator = machinesEventAggregator;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			SkipButtonPresenter = new SkipButtonPresenter(BottomPanel, BottomPanel, _aggregator);
		}
	}
}
