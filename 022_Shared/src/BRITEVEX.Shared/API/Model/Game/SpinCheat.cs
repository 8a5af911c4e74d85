namespace BRITEVEX.Shared.API.Model.Game
{
    public enum SpinCheat
    {
        None = 0,
        Bonus = 1,
        FreeSpins= 2,
        Config = 3,
        Scatter = 4,
        RandomFreeSpins = 5,
        ConfigFromDevice = 6,
        SurpiseBonus = 7,
        // the config cheat that keeps its config (SYDENOR.Common.Model.Game.SpinCheat.ConfigInfinity, which the machines'
        // ConfigInfinityCheatEvent sets): value chosen: no file of the sources gives it
        ConfigInfinity = 8,
        Default = None,
        CustomCheat = ConfigFromDevice,
        // the surprise bonus as the cheat panel's SpecificCheatConfigs.AddSurpiseBonus sends it (a bonus game line on the
        // bottom line); value chosen: no file of the sources gives it, so it is the member it pairs with
        BottomLineBonusGameLine = SurpiseBonus,
        // the cheat panel's view reels layouts (CustomCheatFileManager): sent as a reels config cheat, so it is the member
        // it pairs with (value chosen: no file of the sources gives it)
        CustomSlotViewReelsLayouts = Config,
    }
}
