/*
 * How the mega win popup closed: plain close or close and share.
 */
namespace BRITEVEX.Machines.UI.Popups.MegaWin
{
	public enum MegaWinResult
	{
		Close,
		CloseAndShare
	}
}
