/*
 * Adds no members to IOverlayFactory and only gives that contract its own type.
 */
namespace SYDENOR.Common.View
{
    public interface IAnonimusOverlayFactory : IOverlayFactory
    {
    }
}
