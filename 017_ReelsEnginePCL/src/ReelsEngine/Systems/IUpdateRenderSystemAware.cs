/*
 * Lets an object receive an UpdateRenderSystem through a write-only property.
 */
namespace ReelsEngine.Systems
{
    public interface IUpdateRenderSystemAware
    {
        UpdateRenderSystem UpdateRenderSystem { set; }
    }
}
