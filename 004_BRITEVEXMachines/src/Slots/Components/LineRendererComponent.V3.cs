using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.Utils;

namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>
    /// The newer components' half of the line renderer: the machine's resources under their newer name
    /// (ResourceFactory) and the clearing of the lines drawn, which a multi-engine renderer does for each engine.
    /// </summary>
    public partial class LineRendererComponent
    {
        /// <summary>The machine's resources (the slot's resource manager).</summary>
        protected IResourceManager ResourceFactory
        {
            get { return ResourceManager; }
        }

        /// <summary>Clears the lines the machine's line render object draws.</summary>
        protected virtual void HandleClearDrawableLines()
        {
            if (_lso != null)
                ClearDrawableLines(_lso);
        }

        /// <summary>Takes every line off the render object, their alpha restored.</summary>
        protected void ClearDrawableLines(IReelsLinesObject lineRender)
        {
            LineRenderUtils.ClearDrawableLines(lineRender);
        }
    }
}
