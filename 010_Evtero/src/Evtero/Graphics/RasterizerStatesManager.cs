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

        /// <summary>
        /// The state with the scissor test on or off; the viewport is the device's own (set through the rasterizer context), so
        /// <paramref name="viewPortEnable"/> picks no other state.
        /// </summary>
        public RasterizerState GetState(bool scissorTestEnable, bool viewPortEnable)
        {
            return GetResource(new RasterizerDescription { ScissocTestEnable = scissorTestEnable, LineWidth = 1f });
        }
    }
}
