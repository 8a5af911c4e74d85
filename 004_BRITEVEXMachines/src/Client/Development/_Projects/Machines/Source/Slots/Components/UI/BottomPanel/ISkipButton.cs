/*
 * Skip button that raises Skip and can be enabled or disabled.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface ISkipButton
	{
		event Action Skip;
		void Enable();
		void Disable();
	}
}
