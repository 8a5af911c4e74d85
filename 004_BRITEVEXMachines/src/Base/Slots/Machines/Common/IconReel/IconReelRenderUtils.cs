/*
 * Places a scene icon at its slot position, updates it under the container's transform, draws it,
 * and returns whether it interrupts the draw batch.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Models;
using Evtero.Scene.V3;
using SM.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common.IconReels.Renderers
{
    public static class IconReelRenderUtils
    {
        public static bool DrawIcon(GameTime time, RenderContext renderContext, ContainerNode self, ColorCorrectionModel imageModel, IconsInfo iconInfo)
        {
            bool isInterruptBatch = false;
            var icon = SceneObjectNode.AsNode(iconInfo.Icon);
            if (icon != null)
            {
                icon.TransformModel.Position = iconInfo.Position;
                icon.Update(time, self.TransformModel);
                icon.Draw(renderContext);

                // Stays false when the icon is not a scene object node, and then nothing is drawn.
                isInterruptBatch = icon.IsInterruptBatch;
            }
            return isInterruptBatch;
        }
    }
}
