/*
 * Total win display; the fractional flag defaults to false.
 */
namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface ITotalWinInfoBlock
	{
		void SetTotalWin(double amount, bool fractional = false);
	}
}
