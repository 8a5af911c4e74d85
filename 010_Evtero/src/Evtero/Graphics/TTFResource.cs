namespace Evtero.Graphics
{
    /// <summary>
    /// A TrueType font's data, shared by reference count; each GetInstance is a font of its own (own size and boldness).
    /// </summary>
    public abstract class TTFResource : GraphicsResource
    {
        protected TTFResource() : base(null)
        {
        }

        public abstract ITTFFont GetInstance();
    }
}
