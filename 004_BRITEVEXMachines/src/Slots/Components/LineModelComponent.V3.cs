using Evtero.Polyline;
using Evtero.Scene;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Configs;

namespace BRITEVEX.Machines.Slots.Components
{
    /// <summary>
    /// The newer components' half of the line model: a load step (OnLoad) the subclasses replace, the machine's
    /// resources under their newer name (ResourceFactory), and the sheets and line width of one engine by its index.
    /// </summary>
    public partial class LineModelComponent
    {
        private const string PolylineSheetName = "polylineSheet.json";
        private const string ReelsBoundsName = "reelsBounds.json";
        private const string SymbolsBoundsName = "symbolsBounds.json";
        private const string IndexedPolylineSheetTemplate = "polylineSheet_{0}.json";
        private const string IndexedReelsBoundsTemplate = "reelsBounds_{0}.json";
        private const string IndexedSymbolsBoundsTemplate = "symbolsBounds_{0}.json";
        private const string IndexedLineWidthTemplate = "line_width_{0}";

        private IResourceBuilder _resourceBuilder;

        /// <summary>The machine's resources: the slot's resource manager once set, else the one loading the machine.</summary>
        protected IResourceManager ResourceFactory
        {
            get { return ResourceManager ?? _resourceBuilder as IResourceManager; }
        }

        /// <summary>Loads the line sheets of the machine.</summary>
        protected virtual void OnLoad()
        {
            _resourceBuilder.Build<PolylineSheet>(PolylineSheetName);
            _resourceBuilder.Build<PolylineSheet>(ReelsBoundsName);
            _resourceBuilder.Build<PolylineSheet>(SymbolsBoundsName);
        }

        /// <summary>
        /// The sheets of the engine of that index over the scene: its own (polylineSheet_N.json, ...) where the machine has
        /// them, else, for the first engine, the machine's single sheets (polylineSheet.json, ...).
        /// </summary>
        protected LineConfig CreateLineConfig(int engineIndex, SceneObject scene)
        {
            return new LineConfig
            {
                PolylineSheet = LoadEngineSheet(IndexedPolylineSheetTemplate, PolylineSheetName, engineIndex),
                ReelsBounds = LoadEngineSheet(IndexedReelsBoundsTemplate, ReelsBoundsName, engineIndex),
                SymbolsBounds = LoadEngineSheet(IndexedSymbolsBoundsTemplate, SymbolsBoundsName, engineIndex)
            };
        }

        /// <summary>The width of the engine's lines: the width of the scene's line_width_N object, else 8.</summary>
        protected int GetLineWidth(SceneObject scene, int engineIndex)
        {
            SceneObject lineWidth = scene.FindById<SceneObject>(string.Format(IndexedLineWidthTemplate, engineIndex));
            int width = 8;
            if (lineWidth != null && lineWidth.Model.Size.Width != 0)
                width = lineWidth.Model.Size.Width;
            return width;
        }

        private PolylineSheet LoadEngineSheet(string indexedTemplate, string singleName, int engineIndex)
        {
            var sheet = ResourceFactory.LoadPolylineSheet(string.Format(indexedTemplate, engineIndex));
            if (sheet == null && engineIndex == 0)
                sheet = ResourceFactory.LoadPolylineSheet(singleName);
            return sheet;
        }
    }
}
