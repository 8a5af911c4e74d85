namespace BRITEVEX.Machines.Slots.Games.Game339
{
    /// <summary>
    /// River Boat's free spin modes, as the server sends them in FreeSpinModeId.
    /// Values as RiverBoatStartFreespinPopupComponent reads them (0 regular, 4 scatter pay, 5 random wild,
    /// 6 multiplier; the same ids as RiverCommon's surprise types), each paired with the welcome popup
    /// RiverBoatScatterMinigameComponent shows for it (diamond pays, golden ship wild, dice multiplier).
    /// </summary>
    internal enum FreeSpinModes
    {
        None = RiverCommon.SurpriseTypeNothing,
        Multi = RiverCommon.SurpriseTypeBrilliant,
        Wild = RiverCommon.SurpriseTypeRandomWild,
        Multipler = RiverCommon.SurpriseTypeMultiplier
    }
}
