/*
 * Empty abstract base shared by the color, rasterizer and transform models.
 */
namespace Evtero.Models
{
    public abstract class AbstractModel
    {
    }
}
