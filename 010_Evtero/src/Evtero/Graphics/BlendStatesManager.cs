/*
 * Supplies the two common blend states: on each access it builds a description and asks the base
 * manager for the matching resource.
 */
namespace Evtero.Graphics
{
    public class BlendStatesManager : StatesManager<BlendState, BlendDescription>
    {
        public BlendStatesManager(IGraphicsDevice device) : base(device)
        {
        }

        public BlendState Disabled
        {
            // Even with blending off, all color channels are still written.
            get { return GetResource(new BlendDescription { Enable = false, WriteColorMask = ColorWriteMask.All }); }
        }

        public BlendState AlphaBlend
        {
            get
            {
                // Source factor One with destination factor InverseSourceAlpha computes src + dst
                // * (1 - srcAlpha), the blend used for premultiplied-alpha colors.
                return GetResource(new BlendDescription
                {
                    Enable = true,
                    BlendFunction = BlendFunction.Add,
                    SourceBlendFactor = BlendFactor.One,
                    DestinationBlendFactor = BlendFactor.InverseSourceAlpha,
                    WriteColorMask = ColorWriteMask.All
                });
            }
        }
    }
}
