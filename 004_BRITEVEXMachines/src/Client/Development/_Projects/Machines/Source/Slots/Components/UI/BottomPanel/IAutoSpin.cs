/*
 * Contract for an auto-spin control that raises events to start auto-spin with a chosen
 * AutoSpinValue, to stop it, and to invoke its panel.
 */
using System;
using BRITEVEX.Machines.Slots.Components.Autospins;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface IAutoSpin
	{
		event Action<AutoSpinValue>  AutoSpin;
		event Action StopAutoSpin;

		void Init(AutoSpinValue[] values);
		void Pause();
		void Resume();
		void SetSpinCount(int value);

		void Show();
		void Enable();
		void Disable();

		event Action InvokePanel;
		void ReleaseSpinButton();
	}
}
