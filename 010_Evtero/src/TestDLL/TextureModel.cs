/*
 * Carries per-object texture effect settings and copies them into an effect. Blur settings go to
 * an effect that implements IBlur, and the second texture to one that implements IMultiTexture. An
 * effect implementing both receives both; one implementing neither is left unchanged.
 */
using Evtero.Graphics;
namespace Evtero.Scene
{
    public class TextureModel : IEffectModel
    {
        public int BlurRadius;
        public Color Color;
        public BlurMode BlurMode;
        public TextureFunction Function;
        public Texture2D SecondTexture;

        public TextureModel()
        {
            // Blur radius starts at 1; the other fields keep their type defaults.
            BlurRadius = 1;
        }

        public void ApplyParams(Evtero.Graphics.Effect effect)
        {
            IBlur blur = effect as IBlur;
            if (blur != null)
            {
                blur.Mode = BlurMode;
                blur.Radius = BlurRadius;
                blur.Function = Function;
                blur.Color = Color;
            }
            IMultiTexture multiTexture = effect as IMultiTexture;
            if (multiTexture != null)
            {
                multiTexture.SecondTexture = SecondTexture;
            }
        }
    }
}
