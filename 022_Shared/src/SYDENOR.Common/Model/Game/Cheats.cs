namespace SYDENOR.Common.Model.Game
{
    public enum SpinCheat
    {
        None = 0,
        Bonus = 1,
        FreeSpins = 2,
        Config = 3,
        ConfigInfinity = 4,
        Scatter = 5,
        RandomFreeSpins = 6,
        ConfigFromDevice = 7,
        SurpiseBonus = 8,
        DecreaseFreeSpinsCount = 9,
        WinBonusRound = 10,
        LoseBonusRound = 11,
        PrizePool = 12,
        CollectProgressive = 13,
        JackpotWin = 14,
        JackpotStopOnWheel = 15,
		ComplexCheat = 16,
        // Names other versions' callers give: the debug bonus cheat (BonusCheatEvent), the config cheats
        // (ConfigCheatEvent, ConfigInfinityCheatEvent), no cheat and the device's own config (AbstractCheatArea).
        AlwaysBonus = Bonus,
        BigWin = Config,
        InfinityJackpot = ConfigInfinity,
        NoCheat = None,
        // The jackpot cheat panel's names (JackpotCheatController): no cheat, win the jackpot, stop on the jackpot wheel.
        NONE = None,
        JACKPOT = JackpotWin,
        SPIN_MC = JackpotStopOnWheel,
        Device = ConfigFromDevice,
        // The reel cheats of ReelCheatConfig (a swipe over a reel picks the stop): value chosen: no file of the sources gives it.
        Bottom = 17,
        // value chosen: no file of the sources gives it
        NearUnplaytable = 18,
        // value chosen: no file of the sources gives it
        Top = 19,
        // value chosen: no file of the sources gives it
        Unplaytable = 20
    }

    public enum BonusCheat
    {
        None = 0,
        WinBonusRound = 1,
        LoseBonusRound = 2,
        // The cheat popup's win and lose buttons (BonusCheatPopup) pick the bonus round's outcome under these names.
        PredefinedWin = WinBonusRound,
        PredefinedLose = LoseBonusRound
    }
}
