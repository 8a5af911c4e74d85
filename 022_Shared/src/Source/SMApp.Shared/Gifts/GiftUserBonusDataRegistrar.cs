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

    public GiftUserBonusDataRegistrar()
    {
      UserBonusDataRegistrar.Register("lucy_bonus", Operation.GiveUpBonus, typeof (LucyGiftBonusInfo));
      UserBonusDataRegistrar.Register("lucy_bonus", Operation.TryUseBonus, typeof (LucyGiftBonusInfo));
      UserBonusDataRegistrar.Register("promotional", Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("compensation", Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("mystery_bonus", Operation.GiveUpBonus, typeof (MysteryGiftBonusInfo));
      UserBonusDataRegistrar.Register("mystery_bonus", Operation.TryUseBonus, typeof (CollectMysteryGiftBonusInfo));
      UserBonusDataRegistrar.Register("challenges", Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("challenges", Operation.TryUseBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("blast_game_small", Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("blast_game_small", Operation.TryUseBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("blast_game_grand", Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("blast_game_grand", Operation.TryUseBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("dash_bar", Operation.GiveUpBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("dash_bar", Operation.TryUseBonus, typeof (DynamicTextInGiftsInfo));
      UserBonusDataRegistrar.Register("trivia", Operation.GiveUpBonus, typeof (TriviaBonusInfo));
      UserBonusDataRegistrar.Register("trivia", Operation.TryUseBonus, typeof (TriviaBonusInfo));
      UserBonusDataRegistrar.Register("GENERAL_GIFT", Operation.GiveUpBonus, typeof (GeneralGiftBonusInfo));
      UserBonusDataRegistrar.Register("GENERAL_GIFT", Operation.TryUseBonus, typeof (GeneralGiftBonusInfo));
      UserBonusDataRegistrar.Register("TRIVIA_SPECIAL_QUESTION", Operation.GiveUpBonus, typeof (TriviaSpecialQuestionBonusInfo));
      UserBonusDataRegistrar.Register("TRIVIA_SPECIAL_QUESTION", Operation.TryUseBonus, typeof (TriviaSpecialQuestionBonusInfo));
    }
  }
}
