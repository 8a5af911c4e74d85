/*
 * Builds one action sequence from the given coloring lines: it clears the line renderer, draws
 * these lines and blinks them, using the blink duration and iteration count from the spin config.
 */
namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
	using System.Collections.Generic;
	using global::Evtero.Actions;
	using global::ReelsEngine;
	using global::ReelsEngine.BaseGame.Config;
	using global::ReelsEngine.Lines;
	using global::ReelsEngine.ReelsSceneObjects;

	internal class AllLinesBlinkWildsAction : BaseLineAction
	{
        /// <summary>
        /// The constructor keeps the reference as passed, and Build hands it to AddDrawableLines.
        /// </summary>
        public IEnumerable<ColoringLine> Lines { get; private set; }

		public AllLinesBlinkWildsAction(
			ReelEngine engine,
			IEnumerable<ColoringLine> lines,
			IReelsLinesObject lineRenderer,
            ISpinConfig config) : base(engine, lineRenderer, config)
        {
            this.Lines = lines;
        }

		protected override AbstractIntervalAction Build()
		{
            // Lines are added only after the clear step, so the blink that follows acts on this
            // set of lines alone.
            return new SequenceAction(
                new ClearLinesAction(LineRenderer),
				AddDrawableLines(Lines),
                new LineBlinkAction(LineRenderer, Config.BlinkDuration, Config.BlinkIterations));
		}
	}
}
