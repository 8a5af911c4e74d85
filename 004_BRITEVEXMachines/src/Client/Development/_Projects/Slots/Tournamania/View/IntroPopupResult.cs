/*
 * Intro popup choices: play now, connect to Facebook, or show info.
 */
namespace BRITEVEX.Machines.Tournamania.View
{
	public enum IntroPopupResult
	{
		PlayNow,
		ConnectToFacebook,
		ShowInfo
	}
}
