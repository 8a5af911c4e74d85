/*
 * Builds the payline model. Load keeps the resource builder in a field before calling OnLoad. On
 * initialization, the component reads three polyline sheets and a line width from the root scene,
 * then stores a DefaultLineModel on the shared game environment.
 */
using Evtero.Graphics;
using Evtero.Scene;
using ReelsEngine.Lines;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Slots.Components
{
    public partial class LineModelComponent : SlotComponentBase
    {
        public override void Load(IResourceBuilder resourceBuilder)
        {
            _resourceBuilder = resourceBuilder;
            OnLoad();
        }

        protected override void OnInitialize()
        {
            SceneObject rootScene = GameEnvironment.RootScene;
            int lineWidth = GetLineWidth(rootScene);
            GameEnvironment.LineModel = new DefaultLineModel(
                ResourceManager.Get<PolylineSheet>(PolylineSheetName),
                ResourceManager.Get<PolylineSheet>(SymbolsBoundsName),
                ResourceManager.Get<PolylineSheet>(ReelsBoundsName),
                lineWidth);
        }

        protected virtual int GetLineWidth(SceneObject scene)
        {
            SceneObject line_width = scene.FindById<SceneObject>("line_width");
            // The width defaults to 8 when there is no object with id line_width or its model
            // width is zero. For example, a line_width object 12 wide gives 12.
            int width = 8;
            if (line_width != null && line_width.Model.Size.Width != 0)
                width = line_width.Model.Size.Width;
            return width;
        }
    }
}
