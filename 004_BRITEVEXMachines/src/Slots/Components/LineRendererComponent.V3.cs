/*
 * Exposes the resource manager as ResourceFactory. Clears the drawn lines of the current lines
 * object through LineRenderUtils, and does nothing when no lines object is set.
 */
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.Utils;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class LineRendererComponent
    {
        protected IResourceManager ResourceFactory
        {
            get { return ResourceManager; }
        }

        protected virtual void HandleClearDrawableLines()
        {
            if (_lso != null)
                ClearDrawableLines(_lso);
        }

        protected void ClearDrawableLines(IReelsLinesObject lineRender)
        {
            LineRenderUtils.ClearDrawableLines(lineRender);
        }
    }
}
