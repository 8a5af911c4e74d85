/*
 * Works out the reel cell size from the slot_start and slot_end markers under icons_holder, and
 * stores a DefaultReelsConfig built from that size.
 */
namespace BRITEVEX.Machines.Slots.Games.Game323 {
	using Components;
	using Evtero;
	using Evtero.Scene;
	using ReelsEngine;
	
	internal class CelticShoresReelConfigComponent : ReelConfigComponent {
		protected override void OnInitialize() {
			var root = GameEnvironment.RootScene;
			var iconsHolder = root.BFSearch<SceneObject>("icons_holder");
			var slotStart = iconsHolder.BFSearch<SceneObject>("slot_start").Model;
			var slotEnd = iconsHolder.BFSearch<SceneObject>("slot_end").Model;

			// The distance between the markers spans columns-1 and rows-1 cells, so markers 400
			// apart across 5 columns give a cell width of 100.
			var cellSize = new Vector2D((slotEnd.Position.X - slotStart.Position.X) / (Params.SlotColumns - 1), 
				(slotEnd.Position.Y - slotStart.Position.Y) / (Params.SlotRows - 1));
			
			// The offset moves the grid by ADDITIONAL_ROWS_OFFSET cell heights, which is two cells
			// in the negative Y direction.
			GameEnvironment.ReelConfig = new DefaultReelsConfig(new Vector2D(cellSize.X * Params.SlotColumns, cellSize.Y * Params.SlotRows), 
				cellSize, Params.SlotColumns, Params.SlotRows) 
				{Offset = new Vector2D(0, CelticShoresConstants.ADDITIONAL_ROWS_OFFSET * cellSize.Y)};
		}
	}
}
