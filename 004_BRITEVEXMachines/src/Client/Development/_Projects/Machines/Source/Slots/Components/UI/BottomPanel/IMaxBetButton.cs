/*
 * Max-bet button that raises MaxBetClick and can be enabled or disabled.
 */
using System;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface IMaxBetButton
	{
		event Action MaxBetClick;
		void Enable();
		void Disable();
	}
}
