/*
 * Builds the environment's line model as a NoWinLinesLineModel from the symbol-bounds and color
 * polyline sheets, a line width and the icon list {3}. The width comes from the scene object
 * "line_width" when that object exists and has a nonzero width.
 */
using System.Collections.Generic;
using Evtero.Scene;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.NoWinLinesSlot;
using BRITEVEX.Machines.Slots.NoWinLinesSlot.Components;

namespace BRITEVEX.Machines.Slots.Games.Game288
{
    public class TigerLineModelComponent : NoWinLinesLineModelComponent
    {
        protected override void OnInitialize()
        {
            var lw = GameEnvironment.RootScene.FindById<SceneObject>("line_width");
            var lineWidth = 8;
            // A missing object or a zero width keeps the default width of 8.
            if (lw != null && lw.Model.Size.Width != 0)
            {
                lineWidth = lw.Model.Size.Width;
            }

            GameEnvironment.LineModel =
                new NoWinLinesLineModel(
                                        ResourceManager.Get<Evtero.Graphics.PolylineSheet>("symbolsBounds.json"),
                                        ResourceManager.Get<Evtero.Graphics.PolylineSheet>("colorSheet.json"),
                                        lineWidth,
                                        new List<int> {3});
        }
    }
}
