/*
 * Multiplier change buttons that raise separate short-click and long-click events for raising or
 * lowering the multiplier.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	internal interface IMultiplierChangerButtonsBlock
	{
		event Action MultiplierIncreaseClick;
		event Action MultiplierDecreaseClick;

		event Action MultiplierIncreaseLongClick;
		event Action MultiplierDecreaseLongClick;

		void Show();
		void Disable();
		void Enable();
	}
}
