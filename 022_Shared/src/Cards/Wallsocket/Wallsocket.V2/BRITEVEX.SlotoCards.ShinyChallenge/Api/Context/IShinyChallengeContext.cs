/*
 * Context for opening the shiny challenge. It holds a view context, the regular and shiny album
 * ids, a count of new cards, an archived flag and the navigation origin.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.ShinyChallenge.Api.Context
{
    public interface IShinyChallengeContext
    {
        IViewContext ViewContext { get; }

        int RegularAlbumId { get; }
        int ShinyAlbumId { get; }

        int NewCardsAmount { get; }
        bool IsRegularRegularAlbumArchived { get; }

        ShinyChallengeNavigationState NavigationState { get; }
    }

    /// <summary>
    /// Undefined is 0, so it is the default value.
    /// </summary>
    public enum ShinyChallengeNavigationState
    {
        Undefined,
        FromGallery,
        FromCardReceive
    }
}
