/*
 * Looks up a view context by id and reports success with a bool.
 */
namespace SYDENOR.Common.UI.ViewContext
{
    public interface IViewContextProvider
    {
        bool TryGet(string viewContextId, out IViewContext viewContext);
    }
}
