/*
 * Context for showing wild card games, with a view context, a play mode and a read-only list of
 * game ids.
 */
using System.Collections.Generic;
using SYDENOR.Common.UI;

namespace BRITEVEX.SlotoCardsV2.API.WildCard
{
    public interface IShowWildCardContext
    {
        IViewContext ViewContext { get; }
        WildCardPlayMode Mode { get; }
        IReadOnlyList<string> GameIds { get; }
    }
}
