/*
 * Declares setup, teardown, sizing and reference calls for a platform-side view.
 */
namespace Evtero.Scene
{
    public interface INativeView
    {
        void Initialize();

        void Deinitialize();

        void SetRectangle(RectangleF rectangle);

        void AddReference();

        void Release();
    }
}
