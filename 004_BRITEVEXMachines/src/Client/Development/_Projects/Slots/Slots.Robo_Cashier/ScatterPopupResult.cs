/*
 * Popup outcome record; a default instance has Type Error, because Error is 0, and both integers
 * zero.
 */
using System;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
	internal struct ScatterPopupResult
	{
		public ScatterPopupResultType  Type;
		public Int32 FeaturesCount;
		public Int32 FreespinModeId;
	}
}
