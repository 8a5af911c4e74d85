/*
 * Value key for rasterizer states: equal field values select one cached state.
 */
namespace Evtero.Graphics
{
    public struct RasterizerDescription : IGraphicsResourceDescription
    {
        public bool ScissocTestEnable;
        public float LineWidth;
    }
}
