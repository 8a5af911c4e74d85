/*
 * Immutable context for a shiny challenge screen. It holds the view context, the regular and shiny
 * album ids, the count of new cards, a navigation state that defaults to Undefined, and
 * IsRegularRegularAlbumArchived, which is false unless given. Values are stored without checks.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyChallenge.Api.Context
{
    public class ShinyChallengeContext : IShinyChallengeContext
    {
        public ShinyChallengeContext(IViewContext viewContext, int regularAlbumId, int shinyAlbumId, int newCardsAmount, ShinyChallengeNavigationState navigationState = ShinyChallengeNavigationState.Undefined, bool isRegularAlbumArchived = false)
        {
            ViewContext = viewContext;
            RegularAlbumId = regularAlbumId;
            ShinyAlbumId = shinyAlbumId;
            NewCardsAmount = newCardsAmount;
            NavigationState = navigationState;
            IsRegularRegularAlbumArchived = isRegularAlbumArchived;
        }

        public IViewContext ViewContext { get; }
        public int RegularAlbumId { get; }
        public bool IsRegularRegularAlbumArchived { get; }
        public int ShinyAlbumId { get; }
        public int NewCardsAmount { get; }
        public ShinyChallengeNavigationState NavigationState { get; }
    }
}
