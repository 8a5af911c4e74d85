/*
 * Total bet display; SetTotalBetInfoText is a default method that simply forwards to SetTotalBet.
 */
namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface ITotalBetInfoBlock
	{
		void SetTotalBet(double value, bool fractional);

		void SetTotalBetInfoText(double value, bool fractional) => SetTotalBet(value, fractional);
	}
}
