namespace Evtero.Graphics
{
    /// <summary>
    /// A resource that lives in the graphics context and is rebuilt when the context comes back.
    /// </summary>
    public interface IGraphicsContextual
    {
        void ContextReady();

        void ContextLost();
    }
}
