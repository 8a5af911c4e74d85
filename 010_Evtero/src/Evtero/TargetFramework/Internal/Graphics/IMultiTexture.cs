/*
 * Holds up to three extra textures, the second through the fourth, each paired by ordinal with its
 * own texture function: SecondTexture with SecondTextureFunction, and so on.
 */
namespace Evtero.Graphics
{
    public interface IMultiTexture
    {
        TextureFunction SecondTextureFunction {
            get;
            set;
        }

        TextureFunction ThirdTextureFunction {
            get;
            set;
        }

        TextureFunction FourthTextureFunction {
            get;
            set;
        }

        Texture2D SecondTexture {
            get;
            set;
        }

        Texture2D ThirdTexture {
            get;
            set;
        }

        Texture2D FourthTexture {
            get;
            set;
        }
    }
}
