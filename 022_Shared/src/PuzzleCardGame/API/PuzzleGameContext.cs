/*
 * Immutable context for launching a puzzle game, built either from a hero game id and activation
 * source or from a game type and game id. Properties a constructor leaves unset keep their
 * defaults: null strings, a HeroGameId of 0, and a default CancellationToken that can never be
 * cancelled.
 */
using SYDENOR.Common.UI;
using System.Threading;

namespace BRITEVEX.PuzzleCardGame.API
{
    public class PuzzleGameContext : IPuzzleGameContext
    {
        public PuzzleGameContext(IViewContext viewContext, int heroGameId, string activationSource, CancellationToken stopToken)
        {
            ViewContext = viewContext;
            HeroGameId = heroGameId;
            ActivationSource = activationSource;
            StopToken = stopToken;
        }

        /// <summary>
        /// With this overload, StopToken stays default(CancellationToken), which equals
        /// CancellationToken.None.
        /// </summary>
        public PuzzleGameContext(IViewContext viewContext, string gameType, string gameId)
        {
            ViewContext = viewContext;
            GameType = gameType;
            GameId = gameId;
        }

        public PuzzleGameContext(IViewContext viewContext, string gameType, string gameId,
            CancellationToken stopToken) : this(viewContext, gameType, gameId)
        {
            StopToken = stopToken;
        }

        public IViewContext ViewContext { get; }
        public string GameType { get; }
        public string GameId { get; }
        public string ActivationSource { get; }
        public int HeroGameId { get; }
        public CancellationToken StopToken { get; }
    }
}
