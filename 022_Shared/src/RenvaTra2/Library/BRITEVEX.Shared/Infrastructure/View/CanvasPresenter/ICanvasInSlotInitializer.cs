/*
 * Initializes slot canvases from a canvas factory, and deinitializes them later.
 */
using SYDENOR.Common.View.CanvasFactory;

namespace SYDENOR.Common.View.CanvasPresenter
{
    public interface ICanvasInSlotInitializer
    {
        void Initialize(ICanvasFactory canvasFactory);
        void Deinitialize();
    }
}
