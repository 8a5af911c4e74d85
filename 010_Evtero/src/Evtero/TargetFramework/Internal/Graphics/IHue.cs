/*
 * Exposes a hue angle that can be read and written.
 */
namespace Evtero.Graphics
{
    public interface IHue
    {
        float HueAngle
        {
            get;
            set;
        }
    }
}
