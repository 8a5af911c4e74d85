/*
 * Exposes a saturation scale that can be read and written.
 */
namespace Evtero.Graphics
{
    public interface ISaturation
    {
        float SaturationScale
        {
            get;
            set;
        }
    }
}
