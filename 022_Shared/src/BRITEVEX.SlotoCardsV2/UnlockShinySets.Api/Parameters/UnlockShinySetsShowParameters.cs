/*
 * Immutable request data for the ShowUnlockedShinySets command: a view context id and a show mode.
 * A null instance makes that command do nothing.
 */
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Model;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Api.Parameters
{
    public class UnlockShinySetsShowParameters
    {
        public UnlockShinySetsShowParameters(string viewContextId, UnlockShinySetsShowMode mode)
        {
            ViewContextId = viewContextId;
            Mode = mode;
        }

        public string ViewContextId { get; }
        public UnlockShinySetsShowMode Mode { get; }
    }
}
