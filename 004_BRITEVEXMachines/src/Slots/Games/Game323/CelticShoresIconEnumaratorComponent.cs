/*
 * Makes the free-spins enumerator component use a CelticShoresIconEnumerator built from the slot's
 * column count, row count and wild icons.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game323 {
	internal class CelticShoresIconEnumaratorComponent : FreeSpinsFromConfigIconEnumeratorComponent {
		protected override IIconEnumerator CreateIconEnumerator() {
			return new CelticShoresIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.WildIcons);
		}
	}
}
