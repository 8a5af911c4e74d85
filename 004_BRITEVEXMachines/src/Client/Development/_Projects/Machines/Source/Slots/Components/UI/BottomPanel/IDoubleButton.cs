/*
 * Double button raising DoubleClick, with show, enable and disable calls.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	internal interface IDoubleButton
	{
		event Action DoubleClick;

		void Show();
		void Disable();
		void Enable();
	}
}
