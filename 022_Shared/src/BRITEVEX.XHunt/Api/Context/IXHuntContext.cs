using SYDENOR.Common.UI;

namespace BRITEVEX.XHunt.Api.Context
{
    // What the XHunt feature is opened with (the "OpenXHunt" command's argument): where to show it, from where it
    // was opened (for analytics), which hunt, and which of its screens.
    public interface IXHuntContext
    {
        IViewContext ViewContext { get; }
        string OpenSource { get; }
        string ChaseId { get; }
        XHuntOpenTarget OpenTarget { get; }
    }
}
