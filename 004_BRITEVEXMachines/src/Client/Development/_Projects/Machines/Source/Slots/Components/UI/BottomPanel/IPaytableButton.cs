/*
 * Paytable button that raises PaytableClick and can be enabled or disabled.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface IPaytableButton
	{
		event Action PaytableClick;
		void Enable();
		void Disable();
	}
}
