/*
 * Maps an icon amount to its dimmed-state name: -1 lpicks, -2 lmultiplier, anything else lpoints.
 */
namespace BRITEVEX.Machines.MiniGames.MiniGame295
{
	public static class StateHelper
	{
		public static Evtero.FastString GetState ( int amount )
		{
			switch ( amount )
			{
				case -1:
				{
					return "lpicks";
				}
				case -2:
				{
					return "lmultiplier";
				}
				default:
				{
					return "lpoints";
				}
			}
		}
	}
}
