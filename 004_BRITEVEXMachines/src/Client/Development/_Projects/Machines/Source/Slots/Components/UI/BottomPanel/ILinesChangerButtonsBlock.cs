/*
 * Lines change buttons that raise separate short-click and long-click events for raising or
 * lowering the line count.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	internal interface ILinesChangerButtonsBlock
	{
		event Action LinesIncreaseClick;
		event Action LinesDecreaseClick;

		event Action LinesIncreaseLongClick;
		event Action LinesDecreaseLongClick;

		void Show();
		void Disable();
		void Enable();
	}
}
