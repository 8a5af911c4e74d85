/*
 * Wraps the toggling of the bottom panel and its companion area in an interval action. Build
 * chooses the enable or disable branch from the flag given at construction. Either branch raises
 * two aggregator events inside one FuncIntervalAction within a SeriesAction, so nothing is raised
 * until the built action runs. doActionsOnEnd is handed to that FuncIntervalAction unchanged.
 */
using Evtero.Actions;
using Evtero.Actions.Interval;
using BRITEVEX.AnimationActions;
using BRITEVEX.Machines.Utilities.Events;

namespace BRITEVEX.Machines.Slots.Games.Common.Actions
{
	public class ChangeBottomPanelStateAction : BaseAction
	{
		private readonly MachinesEventAggregator _machinesEventAggregator;
		private readonly bool _enableBottomPanel;
		private readonly bool _doActionsOnEnd;

		public ChangeBottomPanelStateAction(MachinesEventAggregator machinesEventAggregator, bool enableBottomPanel, bool doActionsOnEnd = false)
		{
			_machinesEventAggregator = machinesEventAggregator;
			_enableBottomPanel = enableBottomPanel;
			_doActionsOnEnd = doActionsOnEnd;
		}

		protected override AbstractIntervalAction Build()
		{
			if (!_enableBottomPanel)
				return GetDisableBottomPanelAction();

			return GetEnableBottomPanelAction();
		}

		protected AbstractIntervalAction GetDisableBottomPanelAction()
		{
			return new SeriesAction(new FuncIntervalAction(() =>
			{
				_machinesEventAggregator.DisableBottomPanel.Raise();
				_machinesEventAggregator.DisableCheatArea.Raise();
			},
			_doActionsOnEnd));
		}

		protected AbstractIntervalAction GetEnableBottomPanelAction()
		{
			return new SeriesAction(new FuncIntervalAction(() =>
			{
				_machinesEventAggregator.EnableBottomPanel.Raise();
				_machinesEventAggregator.EnableChaetArea.Raise();
			},
			_doActionsOnEnd));
		}
	}
}
