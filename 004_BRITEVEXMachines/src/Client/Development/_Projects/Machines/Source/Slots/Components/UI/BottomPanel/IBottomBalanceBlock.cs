/*
 * Shows a balance amount, optionally fractional, animated unless animate is false.
 */
namespace BRITEVEX.Machines.UI.Panels.BottomPanelItems
{
	public interface IBottomBalanceBlock
	{
		void SetBalance(double amount, bool fractional, bool animate = true);
	}
}
