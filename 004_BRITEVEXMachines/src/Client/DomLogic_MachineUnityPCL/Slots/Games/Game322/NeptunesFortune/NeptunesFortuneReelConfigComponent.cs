/*
 * Derives the reel grid geometry from the slot_start and slot_end markers under icons_holder and
 * stores it as the environment's reel config. The markers mark the first and last icon positions.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneReelConfigComponent : ReelConfigComponent
    {
        protected override void OnInitialize()
        {
            SceneObject rootScene = GameEnvironment.RootScene;
            SceneObject iconsHolder = rootScene.BFSearch<SceneObject>("icons_holder");
            SceneObjectModel slotStart = iconsHolder.BFSearch<SceneObject>("slot_start").Model;
            SceneObjectModel slotEnd = iconsHolder.BFSearch<SceneObject>("slot_end").Model;

            // The span is divided by count minus one: markers at x 0 and 400 with 5 columns give a
            // step of 100. At least two columns and two rows are required.
            var iconSize = new Evtero.Vector2D((slotEnd.Position.X - slotStart.Position.X) / (Params.SlotColumns - 1), (slotEnd.Position.Y - slotStart.Position.Y) / (Params.SlotRows - 1));

            // The offset raises the grid by all rows but one, e.g. 3 rows of height 100 give -200.
            GameEnvironment.ReelConfig = new DefaultReelsConfig(new Evtero.Vector2D(iconSize.X * Params.SlotColumns, iconSize.Y * Params.SlotRows), iconSize, Params.SlotColumns, Params.SlotRows)
            {
                Offset = new Evtero.Vector2D(0, -(Params.SlotRows - 1) * iconSize.Y)
            };
        }

    }
}
