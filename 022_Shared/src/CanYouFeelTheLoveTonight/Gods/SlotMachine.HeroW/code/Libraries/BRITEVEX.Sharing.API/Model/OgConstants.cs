/*
 * String constants for share stories, with action verbs in one class and object names in the
 * other. FacebookSharing carries one action string and one object string, which these constants
 * can fill.
 */
namespace BRITEVEX.Sharing.API.Model.Facebook
{
    /// <summary>
    /// Every action is a single lower-case word. Because these are const, their values are compiled
    /// into calling assemblies, so a changed value only reaches callers that are rebuilt.
    /// </summary>
    public class OgActionConstants
    {
        public const string Play = "play";
        public const string Win = "win";
        public const string Share = "share";
        public const string Unlock = "unlock";
        public const string Master = "master";
        public const string Grab = "grab";
        public const string Earn = "earn";
        public const string Rise = "rise";
        public const string Score = "score";
        public const string Complete = "complete";
        public const string Hit = "hit";
        public const string Get = "get";
        public const string Ask = "ask";
        public const string Finish = "finish";
        public const string Receive = "receive";
        public const string Roll = "roll";
    }

    /// <summary>
    /// Object names use lower-case snake_case; for example, FiveOfAKind is five_of_a_kind. The
    /// N-of-a-kind entries run from five through ten.
    /// </summary>
    public class OgObjectConstants
    {
        public const string MysteryGift = "mystery_gift";
        public const string LuckySpinGame = "lucky_spin_game";
        public const string SpecialPromotion = "special_promotion";
        public const string BonusGame = "bonus_game";
        public const string FiveOfAKind = "five_of_a_kind";
        public const string SixOfAKind = "six_of_a_kind";
        public const string SevenOfAKind = "seven_of_a_kind";
        public const string EightOfAKind = "eight_of_a_kind";
        public const string NineOfAKind = "nine_of_a_kind";
        public const string TenOfAKind = "ten_of_a_kind";
        public const string MegaWin = "mega_win";
        public const string TopWin = "top_win";
        public const string LottoBonus = "lotto_bonus";
        public const string PremiumLottoBonus = "premium_lotto_bonus";
        public const string LevelUp = "level_up";
        public const string MegaBonus = "mega_bonus";
        public const string Tournament = "tournament";
        public const string FreeSpins = "free_spins";
        public const string Jackpot = "jackpot";
        public const string JackpotStage = "jackpot_stage";
        public const string JackpotWheel = "jackpot_wheel";
        public const string CocktailBonus = "cocktail_bonus";
        public const string Card = "card";
        public const string Set = "set";
        public const string Album = "album";
        public const string Dice = "dice";
        public const string AdventuresJackpot = "adventures_jackpot";
        public const string SagaJackpot = "saga_jackpot";
    }
}
