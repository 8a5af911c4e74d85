/*
 * Registers and unregisters view contexts.
 */
namespace SYDENOR.Common.UI.ViewContext
{
    public interface IViewContextRegister
    {
        void Register(IViewContext viewContext);
        void Unregister(IViewContext viewContext);
    }
}
