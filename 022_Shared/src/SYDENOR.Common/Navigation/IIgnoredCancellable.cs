/*
 * Marker subtype of ICancellable that adds no members of its own.
 */
namespace SYDENOR.Common.Navigation
{
    public interface IIgnoredCancellable : ICancellable
    {
    }
}
