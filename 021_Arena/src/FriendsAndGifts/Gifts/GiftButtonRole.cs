/*
 * Flag roles: Collect is 1, GiftBack is 2, both combined is 3.
 */
using System;

namespace BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts
{
	[Flags]
	public enum GiftButtonRole
	{
		Collect = 1,
		GiftBack = 2,
	}
}
