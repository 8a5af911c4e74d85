/*
 * Builds the reel layout from two marker objects, "slot_start" and "slot_end", under
 * "icons_holder". The cell size is the distance between the markers divided by the number of gaps.
 * The total size is the cell size times the column and row counts.
 */
using System.Linq;
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public class SymbolReelConfigComponent : ReelConfigComponent
    {
        protected override void OnInitialize()
        {
            var iconsHolder = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)"icons_holder");
            var slotStart = iconsHolder.BFSearch<SceneObject>((FastString)"slot_start").Model;
            var slotEnd = iconsHolder.BFSearch<SceneObject>((FastString)"slot_end").Model;

            // For example, with start X at 0, end X at 400 and 5 columns, each cell is 100 wide
            // and the reels are 500 wide in total.
            var symbolBounds = new Vector2D(
                (slotEnd.Position.X - slotStart.Position.X) / (Params.SlotColumns - 1),
                (slotEnd.Position.Y - slotStart.Position.Y) / (Params.SlotRows - 1));

            // The result is the tallest symbol height, or -1 when no symbols are configured.
            var max = Params.Symbols?.Count > 0 ? (Params.Symbols.Max(p => p.Height)) : -1;

            // The offset moves the reels up by (max + 1) cells. A max height of 2 gives -3 cell
            // heights, and no symbols gives an offset of 0.
            GameEnvironment.ReelConfig = new DefaultReelsConfig(new Vector2D(symbolBounds.X * Params.SlotColumns, symbolBounds.Y * Params.SlotRows), symbolBounds, Params.SlotColumns, Params.SlotRows)
            {
                Offset = new Vector2D(0, -(max + 1) * symbolBounds.Y)
            };
        }
    }
}
