/*
 * Holds the U, V and A plane textures used for YUV conversion, plus a scale applied to the U and V
 * texture coordinates.
 */
namespace Evtero.Graphics
{
    public interface IYUVConversion
    {
        Texture2D U {
            get;
            set;
        }

        Texture2D V {
            get;
            set;
        }

        Texture2D A {
            get;
            set;
        }

        Vector2D UVTexCoordScale {
            get;
            set;
        }
    }
}
