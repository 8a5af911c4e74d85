/*
 * Named shortcuts over the rasterizer state cache.
 */
namespace Evtero.Graphics
{
    public class RasterizerStatesManager : StatesManager<RasterizerState, RasterizerDescription>
    {
        public RasterizerStatesManager(IGraphicsDevice device) : base(device)
        {
        }

        public RasterizerState ScissorDisable
        {
            get { return GetResource(new RasterizerDescription { ScissocTestEnable = false, LineWidth = 1f }); }
        }

        public RasterizerState GetState(bool scissorTestEnable, bool viewPortEnable)
        {
            // Builds the description from scissorTestEnable with line width 1, so each scissor
            // setting maps to one cached state.
            return GetResource(new RasterizerDescription { ScissocTestEnable = scissorTestEnable, LineWidth = 1f });
        }
    }
}
