/*
 * Supplies the reel engine with the Wild Pixies icon enumerator, sized by slot columns and rows
 * and given the configured long and wild icons.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesIconEnumeratorComponent : IconEnumeratorComponent
    {
        protected override IIconEnumerator CreateIconEnumerator()
        {
            var enumerator = new WildPixiesIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons, Params.WildIcons);
            return enumerator;
        }
    }
}
