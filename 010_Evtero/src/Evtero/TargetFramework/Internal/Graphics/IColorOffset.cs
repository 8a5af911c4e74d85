/*
 * Exposes a ColorF offset color that can be read and written.
 */
namespace Evtero.Graphics
{
    public interface IColorOffset
    {
        ColorF Color 
        {
            get;
            set;
        }
    }
}
