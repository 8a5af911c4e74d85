/*
 * Blur settings: an int radius and a float radius multiplier, a pass mode, a texture function, a
 * color and a strength, each readable and writable.
 */
namespace Evtero.Graphics
{
    public interface IBlur
    {
        float RadiusMultiplier {
            get;
            set;
        }

        int Radius {
            get;
            set;
        }

        BlurMode Mode {
            get;
            set;
        }

        TextureFunction Function {
            get;
            set;
        }

        Color Color {
            get;
            set;
        }

        float Strength {
            get;
            set;
        }
    }
}
