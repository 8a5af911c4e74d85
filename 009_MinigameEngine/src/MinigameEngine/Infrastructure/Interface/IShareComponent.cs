/*
 * Round component that adds a read-only IsShare flag.
 */
namespace MinigameEngine.Infrastructure.Interface
{
    public interface IShareComponent : IRoundComponent
    {
        bool IsShare { get; }
    }
}
