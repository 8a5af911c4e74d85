/*
 * Tooltip that shows a double value and can be hidden.
 */
namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface IMaxBetTooltip
	{
		void Show(double value);
		void Hide();
	}
}
