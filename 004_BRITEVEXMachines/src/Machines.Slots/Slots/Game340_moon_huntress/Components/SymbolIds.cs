namespace BRITEVEX.Machines.Slots.Games.Game340
{
    // The symbols of Moon Huntress that its icon model and render object treat apart. Values from the machine's own
    // files: the bonus icon is the SlotParams default (SlotFactory gives machine 340 no bonus icons, so {0}), the
    // scatter is MoonHuntressConstants.ScatterIconIndex, the super symbol the one Symbol SlotFactory gives machine 340
    // (20, MoonHuntressConstants.LongHuntressIconIndex).
    internal enum SymbolIds
    {
        BonusId = 0,
        ScatterId = MoonHuntressConstants.ScatterIconIndex,
        SuperSymbolId = MoonHuntressConstants.LongHuntressIconIndex
    }
}
