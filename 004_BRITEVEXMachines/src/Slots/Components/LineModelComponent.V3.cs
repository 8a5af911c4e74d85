/*
 * Loads per-engine line geometry: the polyline sheet, reel bounds and symbol bounds, each from a
 * resource named by engine index. For engine 0 only, it falls back to the unindexed name.
 * Resources come from the component's resource manager, or from the resource builder when that
 * manager is null and the builder also implements IResourceManager. Line width is read from a
 * scene object's width, with a default of 8.
 */
using Evtero.Scene;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Configs;

namespace BRITEVEX.Machines.Slots.Components
{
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

        protected IResourceManager ResourceFactory
        {
            // Null when ResourceManager is null and the builder is not an IResourceManager, so
            // LoadEngineSheet needs one of them available.
            get { return ResourceManager ?? _resourceBuilder as IResourceManager; }
        }

        protected virtual void OnLoad()
        {
            // Pre-builds the three unindexed files, all as PolylineSheet.
            _resourceBuilder.Build<PolylineSheet>(PolylineSheetName);
            _resourceBuilder.Build<PolylineSheet>(ReelsBoundsName);
            _resourceBuilder.Build<PolylineSheet>(SymbolsBoundsName);
        }

        protected LineConfig CreateLineConfig(int engineIndex, SceneObject scene)
        {
            return new LineConfig
            {
                PolylineSheet = LoadEngineSheet(IndexedPolylineSheetTemplate, PolylineSheetName, engineIndex),
                ReelsBounds = LoadEngineSheet(IndexedReelsBoundsTemplate, ReelsBoundsName, engineIndex),
                SymbolsBounds = LoadEngineSheet(IndexedSymbolsBoundsTemplate, SymbolsBoundsName, engineIndex)
            };
        }

        protected int GetLineWidth(SceneObject scene, int engineIndex)
        {
            SceneObject lineWidth = scene.FindById<SceneObject>(string.Format(IndexedLineWidthTemplate, engineIndex));
            // Example: engineIndex 2 looks up id line_width_2; if that object is missing or its
            // width is 0, the width stays 8.
            int width = 8;
            if (lineWidth != null && lineWidth.Model.Size.Width != 0)
                width = lineWidth.Model.Size.Width;
            return width;
        }

        private PolylineSheet LoadEngineSheet(string indexedTemplate, string singleName, int engineIndex)
        {
            var sheet = ResourceFactory.LoadPolylineSheet(string.Format(indexedTemplate, engineIndex));
            // Example: engine 0 tries polylineSheet_0.json, then polylineSheet.json; engine 1
            // tries only polylineSheet_1.json and can return null.
            if (sheet == null && engineIndex == 0)
                sheet = ResourceFactory.LoadPolylineSheet(singleName);
            return sheet;
        }
    }
}
