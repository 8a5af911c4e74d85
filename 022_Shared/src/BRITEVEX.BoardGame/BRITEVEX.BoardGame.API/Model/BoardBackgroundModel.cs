/*
 * Pairs an optional background scene node with the board's margins; Empty holds a null node and
 * all-zero margins.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.BoardGame.API.Model {

    public class BoardBackgroundModel {
        public static readonly BoardBackgroundModel Empty = new BoardBackgroundModel(null, BoardMargin.Empty);

        public readonly AbstractNode Background;
        public readonly BoardMargin Margins;

        public BoardBackgroundModel(AbstractNode background, BoardMargin margins) {
            Background = background;
            Margins = margins;
        }
    }

}
