/*
 * Symbol ids for this slot, where the scatter and super symbol ids reuse the game's icon index
 * constants.
 */
namespace BRITEVEX.Machines.Slots.Games.Game340
{
    internal enum SymbolIds
    {
        BonusId = 0,
        ScatterId = MoonHuntressConstants.ScatterIconIndex,
        SuperSymbolId = MoonHuntressConstants.LongHuntressIconIndex
    }
}
