/*
 * Supplies a LongIconEnumerator built from the slot's columns, rows and long icons to the
 * free-spins truncated enumerator base.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;


namespace BRITEVEX.Machines.Slots.Games.Game321
{
	class AllStarsChristmasLongIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent
	{
		protected override IIconEnumerator CreateIconEnumerator()
		{
            return new LongIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons);
		}
	}
}
