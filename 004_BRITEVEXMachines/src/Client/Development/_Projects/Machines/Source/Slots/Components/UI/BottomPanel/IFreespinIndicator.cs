/*
 * Exposes the ControlNode scene of a free spin indicator.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface IFreespinIndicator
	{
		ControlNode IndicatorScene { get; }
	}
}
