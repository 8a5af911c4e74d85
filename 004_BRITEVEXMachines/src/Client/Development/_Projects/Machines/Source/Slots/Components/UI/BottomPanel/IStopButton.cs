/*
 * Stop button that raises Stop and can be enabled or disabled.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface IStopButton
	{
		event Action Stop;
		void Enable();
		void Disable();
	}
}
