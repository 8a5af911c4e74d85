using Evtero.Graphics;
using Evtero.Models;

namespace Evtero.Scene.V3
{
    /// <summary>
    /// A container whose children are drawn with a color correction: its render states' effect (e.g. a Saturation,
    /// or a vertex color fade; null: none) and its ColorCorrectionModel, whose world values (the parent corrections'
    /// applied) are worked out on each update; a saturating effect takes the world saturation as its scale.
    /// </summary>
    public class ColorCorrectionNode : ContainerNode
    {
        private readonly RenderStates _renderStates = new RenderStates();

        private readonly ColorCorrectionModel _colorCorrectionModel = new ColorCorrectionModel();

        public ColorCorrectionNode(Game game) : base(game)
        {
        }

        public RenderStates RenderStates
        {
            get { return _renderStates; }
        }

        public ColorCorrectionModel ColorCorrectionModel
        {
            get { return _colorCorrectionModel; }
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            _colorCorrectionModel.CalculateWorldParams(ParentCorrection());
            var saturation = _renderStates.Effect as ISaturation;
            if (saturation != null)
                saturation.SaturationScale = _colorCorrectionModel.WorldSaturation;
            base.Update(time, transformModel, customModels);
        }

        // the nearest color-corrected ancestor's model; null when there is none
        private ColorCorrectionModel ParentCorrection()
        {
            for (var parent = Parent; parent != null; parent = parent.Parent)
            {
                var corrected = parent as ColorCorrectionNode;
                if (corrected != null)
                    return corrected.ColorCorrectionModel;
            }
            return null;
        }
    }
}
