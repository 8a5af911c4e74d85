namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface ITotalBetInfoBlock
	{
		void SetTotalBet(double value, bool fractional);

		// Other versions' name of SetTotalBet.
		void SetTotalBetInfoText(double value, bool fractional) => SetTotalBet(value, fractional);
	}
}
