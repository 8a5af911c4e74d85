/*
 * Bottom panel component that creates the portrait panel and wires its presenters: spin/stop,
 * total bet, total win and balance all share that one panel instance. Show and Hide attach the
 * panel to and detach it from the bottom panel scene. The panel also serves as the spin/stop click
 * provider.
 */
using SYDENOR.Common.View;

using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Events;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;

using Evtero.Scene.V3.Widgets;

using BRITEVEX.Machines.UI.Panels;

namespace BRITEVEX.Machines.GameMode.Games.Game10289.Slot
{
	internal class GameModeOzPortraitBottomPanelComponent : DefaultBottomPanelComponent
	{
		private readonly UIFactory _uiFactory;
		private readonly IBalance _balance;
		private readonly BetManager _betManager;
		private readonly MachinesEventAggregator _machinesEventAggregator;

		private GameModeOzPortraitBottomPanel _bottomPanel;

		public GameModeOzPortraitBottomPanelComponent(IBalance balance,
				BetManager betManager, UIFactory uiFactory, MachinesEventAggregator machinesEventAggregator)
			: base(machinesEventAggregator)
		{
			_balance = balance;
			_betManager = betManager;
			_uiFactory = uiFactory;
			_machinesEventAggregator = machinesEventAggregator;
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();

			// The panel has to exist before RegisterBlocks, since every presenter is given it.
			_bottomPanel = _uiFactory.CreateAndInitialize<GameModeOzPortraitBottomPanel>();
			RegisterBlocks();
		}

		private void RegisterBlocks()
		{
			// The panel fills two separate parameters of the spin/stop presenter.
			RegisterSpinBlock(new SpinStopPresenter(ItemFactory, _bottomPanel, _bottomPanel, this, BottomPanelSounds, _machinesEventAggregator));
			RegisterBlock(new ShowTotalBetInfoPresenter(_bottomPanel, _betManager));
			RegisterBlock(new ShowTotalWinInfoPresenter(_bottomPanel, this,
				_bottomPanel.FramePulse, _betManager));
			RegisterBlock(new BottomBalancePresenter(_bottomPanel, _balance));
		}

		protected override void Show()
		{
			Scenes.BottomPanelScene.AddChild(_bottomPanel);
		}

		protected override void Hide()
		{
			Scenes.BottomPanelScene.RemoveChild(_bottomPanel);
		}

		/// <summary>
		/// This stays null until OnInitialize has created the panel.
		/// </summary>
		protected override ISpinStopClickProvider ClickProvider => _bottomPanel;
	}
}
