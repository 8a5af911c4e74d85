/*
 * Turns an unread message count into badge text. Zero or negative gives an empty string, 1 to 99
 * gives the number itself, and 100 or more gives "99+".
 */
using System;

namespace BRITEVEX.Wall.API
{
	public class WallUnreadCounterFormatter
	{
		private const int MaxShowNewMessagesCount = 99;
		private const string MaxNewMessagesReachedText = "99+";

		public static string Format(int unreadMessagesCount)
		{
			if (unreadMessagesCount <= 0)
			{
				return String.Empty;
			}

			if (unreadMessagesCount <= MaxShowNewMessagesCount)
			{
				return unreadMessagesCount.ToString();
			}

			return MaxNewMessagesReachedText;
		}	
	}
}
