/*
 * A snapshot of a player's goal, progress and move counts; Empty uses -1 for each, and IsEmpty
 * checks reference identity.
 */
namespace BRITEVEX.BoardGame.API.Model {

    public class BoardUserStateModel {
        public static readonly BoardUserStateModel Empty = new BoardUserStateModel(-1, -1, -1, -1);

        public readonly double Goal;

        public readonly double CurrentProgress;

        public readonly int CurrentMovesCount;

        public readonly int MaxMovesCount;

        public BoardUserStateModel(double goal, double currentProgress, int currentMovesCount, int maxMovesCount) {
            Goal = goal;
            CurrentProgress = currentProgress;
            CurrentMovesCount = currentMovesCount;
            MaxMovesCount = maxMovesCount;
        }

        /// <summary>
        /// True when current moves meet or exceed the cap; Empty gives -1 &lt;= -1, so it is true.
        /// </summary>
        public bool IsReachedMaximumMoves => MaxMovesCount <= CurrentMovesCount;

        public bool IsEmpty => this == Empty;
    }
}
