/*
 * Immutable inputs for restoring a hero game: hero id, view context and cancellation token, each
 * assigned once in the constructor and read-only afterwards.
 */
using System.Threading;
using SYDENOR.Common.UI;

namespace BRITEVEX.PuzzleCardGame.API.HeroGame.Context
{
    public class HeroGameRestoreParameters
    {
        public HeroGameRestoreParameters(int heroId, IViewContext viewContext, CancellationToken stopToken)
        {
            HeroId = heroId;
            ViewContext = viewContext;
            StopToken = stopToken;
        }

        public int HeroId { get; }
        public IViewContext ViewContext { get; }
        public CancellationToken StopToken { get; }
    }
}
