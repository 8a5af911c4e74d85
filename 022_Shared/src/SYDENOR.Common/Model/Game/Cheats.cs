/*
 * Defines codes for spin cheats and bonus-round cheats. Alias names reuse existing values, such as
 * NoCheat and NONE, which both equal None (0), and PredefinedWin, which equals WinBonusRound (1).
 */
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
        /// <summary>
        /// From here through Device every member is an alias with the value of a member above, for
        /// example BigWin equals Config (3), so these add names but no new codes.
        /// </summary>
        AlwaysBonus = Bonus,
        BigWin = Config,
        InfinityJackpot = ConfigInfinity,
        NoCheat = None,
        NONE = None,
        JACKPOT = JackpotWin,
        SPIN_MC = JackpotStopOnWheel,
        Device = ConfigFromDevice,
        // value chosen
        Bottom = 17,
        // value chosen
        NearUnplaytable = 18,
        // value chosen
        Top = 19,
        // value chosen
        Unplaytable = 20
    }

    public enum BonusCheat
    {
        None = 0,
        WinBonusRound = 1,
        LoseBonusRound = 2,
        PredefinedWin = WinBonusRound,
        PredefinedLose = LoseBonusRound
    }
}
