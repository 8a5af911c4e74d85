/*
 * Immutable bundle of the inputs for activating a puzzle game with restore. The constructor sets
 * the hero id, activation source, view context and cancellation token once, and each is exposed as
 * a read-only property.
 */
using SYDENOR.Common.UI;
using System.Threading;

namespace BRITEVEX.PuzzleCardGame.API.Commands
{
    public class ActivateWithRestorePuzzleGameParameters
    {
        public ActivateWithRestorePuzzleGameParameters(int heroId, string activationSource, IViewContext viewContext, CancellationToken stopToken)
        {
            HeroId = heroId;
            ViewContext = viewContext;
            ActivationSource = activationSource;
            StopToken = stopToken;
        }
   
        public int HeroId { get; }
        public IViewContext ViewContext { get; }
        public string ActivationSource { get; }
        public CancellationToken StopToken { get; }
    }
}
