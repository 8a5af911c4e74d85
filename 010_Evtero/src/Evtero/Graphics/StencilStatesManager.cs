/*
 * Stencil state cache with a disabled preset.
 */
namespace Evtero.Graphics
{
    public class StencilStatesManager : StatesManager<StencilState, StencilDescription>
    {
        public StencilStatesManager(IGraphicsDevice device) : base(device)
        {
        }

        public StencilState Disabled
        {
            get
            {
                // Compares with Always and full masks; the reference value and the three
                // operations stay at their zero defaults.
                return GetResource(new StencilDescription
                {
                    Enable = false,
                    Function = CompareFunction.Always,
                    Mask = 0xFFFFFFFF,
                    WriteMask = 0xFFFFFFFF
                });
            }
        }
    }
}
