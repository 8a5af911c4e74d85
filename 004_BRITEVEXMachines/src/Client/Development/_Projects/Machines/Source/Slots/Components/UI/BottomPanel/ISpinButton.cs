/*
 * Spin button that raises Spin and can be enabled or disabled.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface ISpinButton
	{
		event Action  Spin;
		void Enable();
		void Disable();
	}
}
