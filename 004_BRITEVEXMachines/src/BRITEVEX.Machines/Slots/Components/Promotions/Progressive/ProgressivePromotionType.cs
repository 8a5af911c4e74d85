/*
 * Flags enum with one bit per tier, so tiers combine. For example, Mini | Mega is 1 + 4 = 5, and
 * None is 0.
 */
using System;

namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
	[Flags]
	internal enum ProgressivePromotionType
	{
		None,
		Mini = 1 << 0,
		Major = 1 << 1,
		Mega = 1 << 2,
	}
}
