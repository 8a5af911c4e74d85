/*
 * Gives access to an IUIFactory instance.
 */
namespace SYDENOR.Common.View
{
    public interface IUIFactoryAware
    {
        IUIFactory UIFactory { get; }
    }
}
