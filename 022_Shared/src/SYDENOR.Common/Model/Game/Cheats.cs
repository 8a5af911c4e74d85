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
		ComplexCheat = 16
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
