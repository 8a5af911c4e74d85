/*
 * Immutable message telling how many extra picks were added for which pick-game type; Empty uses
 * the Unknown type and zero picks.
 */
using BRITEVEX.PickGame.API.Enum;

namespace BRITEVEX.PickGame.API.Model
{
    public class PickGameExtraPicksAddedMessageModel
    {
        public static readonly PickGameExtraPicksAddedMessageModel Empty =
            new PickGameExtraPicksAddedMessageModel(PickGameType.Unknown, 0);

        public readonly PickGameType GameType;
        public readonly int PicksAmount;

        public PickGameExtraPicksAddedMessageModel(PickGameType gameType, int picksAmount)
        {
            GameType = gameType;
            PicksAmount = picksAmount;
        }
    }
}
