namespace BRITEVEX.Machines.UI.Panels
{
	/// <summary>
	/// A machine's own bottom panel (shown over the reels during free spins), which its component shows and hides.
	/// </summary>
	public interface ICustomBottomPanel
	{
		void Show();

		void Hide();
	}
}
