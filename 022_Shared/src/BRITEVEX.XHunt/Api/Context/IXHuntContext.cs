/*
 * Read-only context for opening XHunt: view context, open source, chase id and open target.
 */
using SYDENOR.Common.UI;

namespace BRITEVEX.XHunt.Api.Context
{
    public interface IXHuntContext
    {
        IViewContext ViewContext { get; }
        string OpenSource { get; }
        string ChaseId { get; }
        XHuntOpenTarget OpenTarget { get; }
    }
}
