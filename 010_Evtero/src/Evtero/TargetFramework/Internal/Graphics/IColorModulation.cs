/*
 * Exposes the texture function used for color modulation.
 */
namespace Evtero.Graphics
{
    public interface IColorModulation
    {
        TextureFunction TextureFunction {
            get;
            set;
        }
    }
}
