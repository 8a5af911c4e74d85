/*
 * Immutable preview of an ace mini-game: its game id and the wedges to show, plus an empty
 * sentinel with no wedges.
 */
using Core.Utils;

namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceMiniGamePreviewModel
    {
        /// <summary>
        /// Nothing in this class checks Wedges against this bound.
        /// </summary>
        public const int MinWedgesAmount = 3;
        
        public static readonly AceMiniGamePreviewModel Empty = new AceMiniGamePreviewModel(Array<AceGameWedgeModel>.Empty, string.Empty);
        
        public readonly AceGameWedgeModel[] Wedges;

        public readonly string GameId;

        public AceMiniGamePreviewModel(AceGameWedgeModel[] wedges, string gameId)
        {
            Wedges = wedges;
            GameId = gameId;
        }
    }
}
