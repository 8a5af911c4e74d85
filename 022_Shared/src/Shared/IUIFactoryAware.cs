/*
 * Contract for objects that expose a UIFactory through a read-only property.
 */
namespace BRITEVEX.Shared
{
    public interface IUIFactoryAware
    {
        UIFactory UIFactory { get; }
    }
}
