/*
 * Estimates frames per second by subscribing to the game's frame pulse. Each frame's elapsed game
 * time, in milliseconds, is pushed into a 60-sample running average, and that average is turned
 * into FPS.
 */
using System;
using System.Runtime.CompilerServices;
using Evtero;

namespace SYDENOR.Common.PerfomanceMonitor
{
	public class FpsMonitor
	{
		readonly DoubleTimingsCounter _doubleTimingsCounter;
		TimeSpan _previousSpan;
		private readonly Game _game;

		public float CurrentFps { get; private set; }

		public FpsMonitor(Game game)
		{
			_game = game;
			_previousSpan = TimeSpan.Zero;
			_doubleTimingsCounter = new DoubleTimingsCounter(60);
			game.FramePulse.FramePulsate += Update;
		}

		/// <summary>
		/// FPS is 1000 divided by the average frame time, rounded to the nearest 0.5: 16.9 ms gives
		/// 59.17, doubled that is 118.34, rounded 118, halved 59.
		/// </summary>
		private void CalcFps()
		{
			float averageFrameTime = _doubleTimingsCounter.Average;
			float fps = 1000f;
			fps /= averageFrameTime;
			fps = (float)Math.Round(fps * 2f) / 2f;
			CurrentFps = fps;
		}

		private void Update(float frameTime)
		{
			TimeSpan totalTime = _game.TotalTime;
			TimeSpan timeSpan = totalTime - _previousSpan;
			_previousSpan = totalTime;
			_doubleTimingsCounter.Push(timeSpan.TotalMilliseconds);
			CalcFps();
		}
	}
}
