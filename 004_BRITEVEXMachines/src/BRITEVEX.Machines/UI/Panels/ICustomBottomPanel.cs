/*
 * Contract for a bottom panel that callers can show and hide on demand.
 */
namespace BRITEVEX.Machines.UI.Panels
{
	public interface ICustomBottomPanel
	{
		void Show();

		void Hide();
	}
}
