/*
 * Looks up a canvas factory by its string id.
 */
namespace SYDENOR.Common.View.CanvasFactory
{
    public interface ICanvasFactoryProvider
    {
        ICanvasFactory ResolveFactory(string id);
    }
}
