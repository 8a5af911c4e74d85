/*
 * Supplies the fixed display strings for payment page benefits, one read-only property per label.
 * Names group the strings by line index (Line0, Line1, Line2) and then by benefit. Several
 * benefits are split into Big and Middle variants, so each size reads its own property.
 */
namespace PaymentPageTemplate.View.Benefits
{
    public interface IPaymentPageTemplateBenefitText
    {
        string Line0CollectAllText { get; }
        string Line0GiftCardText { get; }
        string Line0GoldenStampText { get; }
        string Line0HeroPackBigText { get; }
        string Line0LeprechaunBenefitText { get; }
        string Line0ShinyCardsBigText { get; }
        string Line0SlotoCardsBigText { get; }
        string Line0SlotoCardsMiddleText { get; }
        string Line0SlotoText { get; }
        string Line0SnakesDiceRollBigText { get; }
        string Line0SnakesDiceRollMiddleText { get; }
        string Line0StampItText { get; }
        string Line0TwoHrPowerBigText { get; }
        string Line0TwoHrPowerMiddleText { get; }
        string Line0XBlastExtraPicksExtraText { get; }
        /// <summary>
        /// From here on the strings belong to Line1. Several come in singular and plural pairs,
        /// such as Ticket and Tickets, Hint and Hints, or Pick and Picks, and the caller chooses
        /// between them.
        /// </summary>
        string Line1BucksText { get; }
        string Line1CollectAllText { get; }
        string Line1DoorsTicketsTicketText { get; }
        string Line1DoorsTicketsTicketsText { get; }
        string Line1GiftCardText { get; }
        string Line1GoldenStampText { get; }
        string Line1HiddenObjectHintText { get; }
        string Line1HiddenObjectHintsText { get; }
        string Line1HiddenObjectTimeBoosterShortText { get; }
        string Line1HiddenObjectTimeBoosterText { get; }
        string Line1HiddenObjectTimeBoostersShortText { get; }
        string Line1HiddenObjectTimeBoostersText { get; }
        string Line1LeprechaunBenefitText { get; }
        string Line1ShinyCardText { get; }
        string Line1ShinyCardsText { get; }
        string Line1SlotoBucksText { get; }
        /// <summary>
        /// Star variants run from 1 to 5 for both the Big and the Middle card sets, ten properties
        /// in all.
        /// </summary>
        string Line1SlotoCardsBigStars1Text { get; }
        string Line1SlotoCardsBigStars2Text { get; }
        string Line1SlotoCardsBigStars3Text { get; }
        string Line1SlotoCardsBigStars4Text { get; }
        string Line1SlotoCardsBigStars5Text { get; }
        string Line1SlotoCardsMiddleStars1Text { get; }
        string Line1SlotoCardsMiddleStars2Text { get; }
        string Line1SlotoCardsMiddleStars3Text { get; }
        string Line1SlotoCardsMiddleStars4Text { get; }
        string Line1SlotoCardsMiddleStars5Text { get; }
        string Line1SlotoClubPointsBigText { get; }
        string Line1SlotoClubPointsMiddleText { get; }
        string Line1SnakesDiceRollBigText { get; }
        string Line1SnakesDiceRollMiddleText { get; }
        string Line1TrsPointsBigText { get; }
        string Line1TrsPointsMiddleText { get; }
        string Line1TwoHrPowerBigText { get; }
        string Line1TwoHrPowerMiddleText { get; }
        string Line1XBlastExtraPicksPickText { get; }
        string Line1XBlastExtraPicksPicksText { get; }
        /// <summary>
        /// Only the shiny card strings have a Line2 form, one singular and one plural.
        /// </summary>
        string Line2ShinyCardMiddleText { get; }
        string Line2ShinyCardsMiddleText { get; }
    }
}
