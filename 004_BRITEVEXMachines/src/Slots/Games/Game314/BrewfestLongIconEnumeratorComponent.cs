/*
 * Creates the game's icon enumerator from the slot's columns, rows, long icons and wild icons. It
 * then loads the initial reels and the reels from the start-game response.
 */
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    internal class BrewfestLongIconEnumeratorComponent : IconEnumeratorComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.IconEnumerator = new BrewfestIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons,
                Params.WildIcons);
            GameEnvironment.IconEnumerator.SetInitialReels(GetInitialReels());
            GameEnvironment.IconEnumerator.SetSpinedReels(StartGameResponse.SpinedReels);
        }
    }
}
