/*
 * Display block that shows the current bet as a double.
 */
namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	internal interface IBetInfoBlock
	{
		void Show();
		void SetBet(double value);
	}
}
