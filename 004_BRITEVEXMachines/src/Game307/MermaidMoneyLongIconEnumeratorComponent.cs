/*
 * Supplies a long-icon enumerator sized by the slot columns, rows and long-icon list.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game307
{
	internal class MermaidMoneyLongIconEnumeratorComponent : IconEnumeratorComponent
	{
		protected override IIconEnumerator CreateIconEnumerator()
		{
			return new LongIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons);
		}
	}
}
