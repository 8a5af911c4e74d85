using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game315
{
	// Lucky Derby's reels hold long icons (LuckyDerbyLongIconModelComponent): the enumerator walks them as one icon over their rows.
	internal class LuckyDerbyIconEnumeratorComponent : IconEnumeratorComponent
	{
		protected override IIconEnumerator CreateIconEnumerator()
		{
			return new LongIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons);
		}
	}
}
