/*
 * String codes for club reward kinds, kept as constants rather than an enum so they can be
 * compared directly with string values.
 */
namespace BRITEVEX.Shared.SlotoClub
{
    /// <summary>
    /// Each const value is copied into the calling assemblies at compile time, so a changed string
    /// only takes effect elsewhere after those assemblies are rebuilt. Several names differ from
    /// their codes: StarDice is "DICE" and MegaBonanza is "WHITE_WEDGE_BONANZA". Search by value as
    /// well as by name.
    /// </summary>
    public static class SlotoClubRewardsType
    {
        public const string Unknown = "UNKNOWN";
        public const string Spin = "SPIN_BETS_ACCUMULATION";
        public const string LevelUp = "LEVEL_UP_REGULAR";
        public const string LevelUpRaffle = "LEVEL_UP_RAFFLE";
        public const string StoreBonus = "DAILY_STORE_BONUS";
        public const string SpecialBonus = "SPECIAL_BONUS";
        public const string MegaBonus = "MEGA_BONUS";
        public const string LottoBonus = "LOTTO_BONUS";
        public const string LottoBonusPremium = "LOTTO_BONUS_PREMIUM";
        public const string GoldenSpin = "GOLDEN_SPIN";
        public const string StarDice = "DICE";
        public const string LevelBlast = "LEVEL_BLAST";
        public const string MegaBonanza = "WHITE_WEDGE_BONANZA";
        public const string Piggy = "PIGGY";
        public const string Payment = "PAYMENT";
        public const string JackpotStage = "JACKPOT_STAGE";
        public const string Jackpot = "JACKPOT_WIN";
        public const string TopWin = "TOP_WIN";
        public const string PointsAward = "POINTS_AWARD";
    }
}
