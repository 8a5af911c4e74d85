/*
 * Exposes a brightness factor that can be read and written.
 */
namespace Evtero.Graphics
{
    public interface IBrightness
    {
        float BrightnessFactor
        {
            get;
            set;
        }
    }
}
