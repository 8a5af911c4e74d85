/*
 * Immutable card-type entry of a package, adding a SlotoCardType to the inherited rareness and
 * counts; Empty uses Unknown and -1 for each number.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class CardTypeModel : InfoModelBase
    {
        public static readonly CardTypeModel Empty = new CardTypeModel(SlotoCardType.Unknown, -1, -1, -1);

        public readonly SlotoCardType Type;

        public CardTypeModel(SlotoCardType cardType, int rareness, int count, int totalCount)
            : base(rareness, count, totalCount)
        {
            Type = cardType;
        }
    }
}
