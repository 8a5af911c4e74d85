/*
 * Shows a debug line with draw-call count, frames per second and overdraw, switching to the
 * warning color when any threshold is crossed. Update feeds each frame's elapsed milliseconds into
 * a 60-sample running average before calling the base update. UpdateDebugLine turns that average
 * into the displayed figures.
 */
using System;

using Evtero;

using SYDENOR.Common.DebugInfo;

namespace BRITEVEX.Arena.Dev.DebugInfoLines
{
	using Game = Evtero.Game;
	public class FpsDebugLine : DebugLine
	{
		private const string Format = "Batches: {0} FPS: {1:N1} OD:{2:F1}";

		private readonly Game _game;

		private readonly DoubleTimingsCounter _doubleTimingsCounter;
		
		private int _samplesPassed;

		private TimeSpan _previousSpan;

		public FpsDebugLine(int priority, Game game)
			: base(priority, 10)
		{
			_game = game;
			_samplesPassed = 0;
			_previousSpan = TimeSpan.Zero;
			_doubleTimingsCounter = new DoubleTimingsCounter(60);
		}

		private bool IsPerfWarning(float fps, float odRate)
		{
			return _game.Platform.GraphicsDevice.Info.DrawCallsCount > 30 || fps < 50 || odRate > 5f;
		}

		public override void Update(GameTime gameTime)
		{
			// Total game time difference between calls gives this frame's duration; the first call
			// measures from zero.
			TimeSpan spanDelta = gameTime.TotalTime - _previousSpan;
			_previousSpan = gameTime.TotalTime;
			_doubleTimingsCounter.Push(spanDelta.TotalMilliseconds);
			base.Update(gameTime);
		}

		protected override void UpdateDebugLine(GameTime gameTime)
		{
			float average = _doubleTimingsCounter.Average;
			float fps = 1000;
			fps /= average;
			// Rounds to the nearest half frame: an average of 16.4 ms gives 60.98, doubled 121.95,
			// rounded 122, shown as 61.0.
			fps = ((float)Math.Round(fps * 2f)) / 2f;

			int displayArea = _game.Platform.GraphicsDevice.CoordinateSystem.Width * _game.Platform.GraphicsDevice.CoordinateSystem.Height;
			Int64 drawn = (Int64)PerformanceCollector.DrawnPixels;
			// Overdraw is pixels drawn divided by screen area, so 2.0 means each pixel was drawn
			// twice on average.
			float overdraw = (float)drawn / (float)displayArea;
			var message = string.Format(Format, _game.Platform.GraphicsDevice.Info.DrawCallsCount, fps, overdraw);

			Color color = IsPerfWarning(fps, overdraw) ? DebugColors.WarningColor : DebugColors.InfoColor;

			Update(message, color);

			_samplesPassed = 0;
		}
	}
}
