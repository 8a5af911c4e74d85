/*
 * Base for line actions, holding the engine, line renderer and spin config. AddDrawableLines
 * returns an action that clears the renderer and then adds the given lines. The enumerable is
 * captured and enumerated only when the action runs.
 */
using System.Collections.Generic;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
	internal abstract class BaseLineAction : BaseAction
	{
		protected ReelEngine Engine { get; private set; }
		protected IReelsLinesObject LineRenderer { get; private set; }
		protected ISpinConfig Config { get; private set; }

		protected BaseLineAction(ReelEngine engine, IReelsLinesObject lineRenderer, ISpinConfig config)
		{
			Engine = engine;
			LineRenderer = lineRenderer;
			Config = config;
		}

		protected AbstractIntervalAction AddDrawableLines(IEnumerable<ColoringLine> lines)
		{
			return new SequenceAction(new ClearLinesAction(LineRenderer), new FuncAction(() =>
			{

				LineRenderer.DrawableLines.AddRange(lines);
			}));
		}
	}
}
