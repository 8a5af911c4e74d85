/*
 * Maps each gift bonus kind, paired with an operation, to the payload type used for that pair, by
 * passing the pair to the base class's static Register method. The mappings are made in the
 * constructor, so they exist only after an instance has been created. The string constants are the
 * kind keys, and some kinds are registered for only one of the two operations.
 */
using BRITEVEX.Bonuses.API.Models.DynamicTextInGifts;
using BRITEVEX.Bonuses.API.Models.GeneralBonus;
using BRITEVEX.Bonuses.API.Models.LucyGift;
using BRITEVEX.Bonuses.API.Models.MysteryGift;
using BRITEVEX.Bonuses.API.Models.Trivia;
using BRITEVEX.UserBonuses.API.Model;

namespace BRITEVEX.Shared.Gifts
{
  public class GiftUserBonusDataRegistrar : UserBonusDataRegistrar
  {
    /// <summary>
    /// Key values are used exactly as written: most are lowercase with underscores, and the last
    /// three are uppercase.
    /// </summary>
    public const string Promotional = "promotional";
    public const string Compensation = "compensation";
    public const string MysteryGift = "mystery_bonus";
    public const string Cashback = "cashback";
    public const string CashbackInitial = "cashback_initial";
    public const string StampCards = "stamp_cards";
    public const string LucyGift = "lucy_bonus";
    public const string PollsGiftCoins = "polls_gift_coins";
    public const string JourneyBonus = "journey_bonus";
    public const string Challenges = "challenges";
    public const string BlastGameSmall = "blast_game_small";
    public const string BlastGameGrand = "blast_game_grand";
    public const string DashBar = "dash_bar";
    public const string GoldenBonus = "golden_bonus";
    public const string Trivia = "trivia";
    public const string GeneralGift = "GENERAL_GIFT";
    public const string SlotoBattleWin = "SLOTO_BATTLE_WIN";
    public const string TriviaSpecialQuestion = "TRIVIA_SPECIAL_QUESTION";

    /// <summary>
    /// Most kinds register the same payload type for both GiveUpBonus and TryUseBonus, so one type
    /// describes the bonus whether it is declined or used.
    /// </summary>
    public GiftUserBonusDataRegistrar()
    {
      UserBonusDataRegistrar.Register(LucyGift, Operation.GiveUpBonus, typeof (LucyGiftBonusInfo));
      UserBonusDataRegistrar.Register(LucyGift, Operation.TryUseBonus, typeof (LucyGiftBonusInfo));
      // Promotional and Compensation are registered only for GiveUpBonus, so no TryUseBonus type
      // is registered for them here.
      UserBonusDataRegistrar.Register(Promotional, Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(Compensation, Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      // Mystery gifts are the only kind here with different types per operation:
      // MysteryGiftBonusInfo when giving up and CollectMysteryGiftBonusInfo when trying to use the
      // bonus.
      UserBonusDataRegistrar.Register(MysteryGift, Operation.GiveUpBonus, typeof (MysteryGiftBonusInfo));
      UserBonusDataRegistrar.Register(MysteryGift, Operation.TryUseBonus, typeof (CollectMysteryGiftBonusInfo));
      UserBonusDataRegistrar.Register(Challenges, Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(Challenges, Operation.TryUseBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(BlastGameSmall, Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(BlastGameSmall, Operation.TryUseBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(BlastGameGrand, Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(BlastGameGrand, Operation.TryUseBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(DashBar, Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(DashBar, Operation.TryUseBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register(Trivia, Operation.GiveUpBonus, typeof (TriviaBonusInfo));
      UserBonusDataRegistrar.Register(Trivia, Operation.TryUseBonus, typeof (TriviaBonusInfo));
      UserBonusDataRegistrar.Register(GeneralGift, Operation.GiveUpBonus, typeof (GeneralGiftBonusInfo));
      UserBonusDataRegistrar.Register(GeneralGift, Operation.TryUseBonus, typeof (GeneralGiftBonusInfo));
      UserBonusDataRegistrar.Register(TriviaSpecialQuestion, Operation.GiveUpBonus, typeof (TriviaSpecialQuestionBonusInfo));
      UserBonusDataRegistrar.Register(TriviaSpecialQuestion, Operation.TryUseBonus, typeof (TriviaSpecialQuestionBonusInfo));
    }
  }
}
