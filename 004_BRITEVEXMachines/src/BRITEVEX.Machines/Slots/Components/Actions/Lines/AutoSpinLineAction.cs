/*
 * Auto-spin win presentation for lines. With no win lines it only waits Config.NoWinDelay.
 * Otherwise it plays the win sound, blinks all coloring lines, and stops the sound.
 */
using System.Collections.Generic;
using Evtero.Actions;
using Evtero.Scene;
using ReelsEngine;
using ReelsEngine.BaseGame.ReelNetAPI;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Actions.Sounds;

namespace BRITEVEX.Machines.Slots.Components.Actions.Lines
{
	internal class AutoSpinLineAction : BaseWinLineAction
	{
		public AutoSpinLineAction(ReelEngine engine, IEnumerable<Line> winLines, ILineModel lineModel, IReelsLinesObject lineRenderer, ReelsEngine.BaseGame.Config.ISpinConfig config, BaseSoundSceneObject winSound) : base(engine, winLines, lineModel, lineRenderer, config, winSound)
		{
		}

		protected override AbstractIntervalAction Build()
		{
			if (WinLines.Length == 0)
			{
				return new DelayAction(Config.NoWinDelay);
			}
			return new SequenceAction(new PlaySoundAction(WinSound), AllLineBlinkAction(true), new StopSoundAction(WinSound));
		}

		/// <summary>
		/// Virtual so subclasses can wrap the blink. Build calls it only when there are win lines.
		/// </summary>
		protected virtual AbstractIntervalAction AllLineBlinkAction(bool fade)
		{
			return new AutoSpinAllLinesBlinkAction(Engine, GetColoringLines(), LineRenderer, Config, fade);
		}
	}
}
