/*
 * Bonus-round line animation that reuses BonusLineAction and changes only the outline coloring.
 * Each winning symbol gets the color that the no-win-lines line model binds to its id.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Ext.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines
{
	class BonusNoWinLineAction : BRITEVEX.Machines.Slots.Components.Actions.Lines.BonusLineAction
	{		
		public BonusNoWinLineAction(ReelEngine engine, List<List<int>> viewReels, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer,
			ISpinConfig config, FastString animation, BaseSoundSceneObject sound) : base(engine, viewReels, winLines, lineModel, lineRenderer, config, animation, sound)
		{			
		}

		/// <summary>
		/// Reads the base ViewReels property, since this class stores no reel data of its own.
		/// </summary>
		protected override IEnumerable<ColoringLine> GetColoringLines()
		{
			return NoWinLinesUtils.GetColoringLines(WinLines, ViewReels, Engine, LineModel);
		}
	}
}
