/*
 * Contract for objects that are told when the graphics context is ready or lost.
 */
namespace Evtero.Graphics
{
    public interface IGraphicsContextual
    {
        void ContextReady();

        void ContextLost();
    }
}
