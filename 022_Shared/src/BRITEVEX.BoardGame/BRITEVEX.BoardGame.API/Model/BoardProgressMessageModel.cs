/*
 * A message carrying progress toward a rule's goal as current and goal amounts. BoardMessageBase
 * supplies the board type and timestamp. Empty uses Unknown, an empty rule id and zeros.
 */
using BRITEVEX.BoardGame.API.Enum;

namespace BRITEVEX.BoardGame.API.Model {

    public class BoardProgressMessageModel : BoardMessageBase {
        public static BoardProgressMessageModel Empty = new BoardProgressMessageModel(BoardType.Unknown, string.Empty, 0, 0, 0);

        public readonly string RuleId;
        public readonly double CurrentAmount;
        public readonly double GoalAmount;

        public BoardProgressMessageModel(BoardType boardType, string ruleId, double currentAmount, double goalAmount, long timestamp) : base(boardType, timestamp) {
            RuleId = ruleId;
            CurrentAmount = currentAmount;
            GoalAmount = goalAmount;
        }
    }

}
