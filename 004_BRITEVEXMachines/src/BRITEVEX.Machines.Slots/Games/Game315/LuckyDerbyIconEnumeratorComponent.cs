/*
 * Supplies a LongIconEnumerator built from the slot's columns, rows and long-icon settings.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game315
{
	internal class LuckyDerbyIconEnumeratorComponent : IconEnumeratorComponent
	{
		protected override IIconEnumerator CreateIconEnumerator()
		{
			return new LongIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons);
		}
	}
}
