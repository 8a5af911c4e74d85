/*
 * Display block that shows the current integer multiplier.
 */
namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	internal interface IMultiplierInfoBlock
	{
		void Show();
		void SetMultiplier(int value);
	}
}
