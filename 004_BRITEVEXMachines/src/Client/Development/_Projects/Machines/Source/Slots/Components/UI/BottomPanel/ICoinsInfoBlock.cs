/*
 * Display block that shows the coin amount as a double.
 */
namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	internal interface ICoinsInfoBlock
	{
		void Show();
		void SetCoins(double value);
	}
}
