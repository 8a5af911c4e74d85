/*
 * Exposes the screen's AspectRatio as a read-only property.
 */
namespace SYDENOR.Common.Screen
{
    public interface IScreenSettings
    {
        AspectRatio AspectRatio { get; }
    }
}
