/*
 * Graphics resource base, built with a null device, whose subclasses supply an ITTFFont through
 * GetInstance.
 */
namespace Evtero.Graphics
{
    public abstract class TTFResource : GraphicsResource
    {
        protected TTFResource() : base(null)
        {
        }

        public abstract ITTFFont GetInstance();
    }
}
