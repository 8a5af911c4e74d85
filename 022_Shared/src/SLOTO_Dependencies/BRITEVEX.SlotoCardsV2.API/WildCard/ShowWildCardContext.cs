/*
 * Immutable context for showing a wild card: a view context, a play mode and a read-only list of
 * game ids, each stored exactly as passed.
 */
namespace BRITEVEX.SlotoCardsV2.API.WildCard
{
  using System.Collections.Generic;

  using SYDENOR.Common.UI;

  public class ShowWildCardContext : IShowWildCardContext
  {
    public ShowWildCardContext(IViewContext viewContext, WildCardPlayMode mode, IReadOnlyList<string> gameIds)
    {
      this.ViewContext = viewContext;
      this.Mode = mode;
      this.GameIds = gameIds;
    }

    public IViewContext ViewContext { get; }

    public WildCardPlayMode Mode { get; }

    public IReadOnlyList<string> GameIds { get; }
  }
}
