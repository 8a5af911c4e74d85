/*
 * Holds four immutable float margins for a board's left, right, top and bottom edges; Empty sets
 * all four to zero.
 */
namespace BRITEVEX.BoardGame.API.Model {

    public class BoardMargin {
        public static readonly BoardMargin Empty = new BoardMargin(0f, 0f, 0f, 0f);

        public readonly float Left;
        public readonly float Right;
        public readonly float Top;
        public readonly float Bottom;

        /// <summary>
        /// Arguments go left, right, top, bottom, so swapping them moves margins to the wrong edge.
        /// </summary>
        public BoardMargin(float left, float right, float top, float bottom) {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
        }

    }

}
