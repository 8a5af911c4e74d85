/*
 * Links a skip button to the spin button and to the cheat-area signals of the event aggregator. A
 * skip press disables the skip button and raises SkipTriggered. Enable and Disable switch between
 * the skip and spin buttons and toggle the cheat area. Dispose must be called to detach the button
 * handler.
 */
using System;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	public class SkipButtonPresenter
	{
		/// <summary>
		/// Starting with an empty delegate lets SkipTriggered be invoked safely when nobody has
		/// subscribed.
		/// </summary>
		public event Action SkipTriggered = () => { };
		protected readonly ISpinButton _spinButton;
		protected readonly ISkipButton _skipButton;

		private readonly MachinesEventAggregator _aggregator;

		public SkipButtonPresenter(ISpinButton spinButton, ISkipButton skipButton, MachinesEventAggregator aggregator)
		{
			_spinButton = spinButton;
			_skipButton = skipButton;
			_aggregator = aggregator;

			_skipButton.Skip += OnSkipButton;
		}

		private void OnSkipButton()
		{
			// The skip button is disabled before subscribers run, so one press triggers one skip.
			_skipButton.Disable();
			SkipTriggered();
		}

		public virtual void Enable()
		{
			_skipButton.Enable();
			_aggregator.DisableCheatArea.OnNext(Unit.Nothing);
		}

		public virtual void Disable()
		{
			_spinButton.Enable();
			_aggregator.EnableChaetArea.OnNext(Unit.Nothing);
		}

		public virtual void DisableSkip()
		{
			_skipButton.Disable();
			_aggregator.EnableChaetArea.OnNext(Unit.Nothing);
		}

		public void DisableAll()
		{
			_skipButton.Disable();
			_spinButton.Disable();
		}

		public void Dispose()
		{
			_skipButton.Skip -= OnSkipButton;
		}
	}
}
