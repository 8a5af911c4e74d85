/*
 * String codes for club pass outcomes, and the set of outcomes whose popup also refreshes earned
 * coins; that set holds only the expired-last-pass code.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.SlotoClub
{
	public static class SlotoClubPassStatus 
	{
		public const string Achieved = "ACHIEVED";
		public const string AchievedLastPass = "ACHIEVED_LAST_AVAILABLE_PASS";
		public const string Expired = "EXPIRED";
		public const string ExpiredLastPass = "EXPIRED_MAX_AVAILABLE_PASS";

		public static readonly HashSet<string> PopupsWithUpdateEarnedCoins = new HashSet<string>
		{
			ExpiredLastPass
		};
	}
}
