/*
 * A container that combines its own color-correction model with that of the nearest
 * ColorCorrectionNode ancestor. When the render-state effect implements ISaturation, it pushes the
 * resulting world saturation into it, and then it updates its children.
 */
using Evtero.Graphics;
using Evtero.Models;

namespace Evtero.Scene.V3
{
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
            // Runs before base.Update so this node's world values are ready when descendant
            // correction nodes read them during their own updates.
            _colorCorrectionModel.CalculateWorldParams(ParentCorrection());
            var saturation = _renderStates.Effect as ISaturation;
            if (saturation != null)
                saturation.SaturationScale = _colorCorrectionModel.WorldSaturation;
            base.Update(time, transformModel, customModels);
        }

        /// <summary>
        /// Passes over ordinary containers between the two; returns null at the top, so the
        /// outermost correction node combines with no parent.
        /// </summary>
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
