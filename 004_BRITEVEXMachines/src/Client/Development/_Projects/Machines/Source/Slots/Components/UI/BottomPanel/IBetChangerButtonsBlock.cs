/*
 * Bet change buttons that raise separate short-click and long-click events for raising or lowering
 * the bet.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	internal interface IBetChangerButtonsBlock
	{
		event Action BetIncreaseClick;
		event Action BetDecreaseClick;

		event Action BetIncreaseLongClick;
		event Action BetDecreaseLongClick;

		void Show();
		void Disable();
		void Enable();
	}
}
