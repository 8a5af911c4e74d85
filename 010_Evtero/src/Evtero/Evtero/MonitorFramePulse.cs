/*
 * Adds pause and resume notifications to the manual pulse: after StartMonitor hooks the game's
 * Paused and Resumed events, each is forwarded as PausePulsate or ResumePulsate with a GameTime
 * built from TimeSpan.Zero and the game's TotalTime, until StopMonitor unhooks them.
 */
using System;

namespace Evtero
{
	public class MonitorFramePulse : ManualFramePulse
	{
		private readonly Game _game;
		private bool _monitoring;

		public MonitorFramePulse(Game game)
		{
			_game = game;
		}

		public event Action<GameTime> PausePulsate;

		public event Action<GameTime> ResumePulsate;

		public void StartMonitor()
		{
			// The flag stops repeated calls from subscribing twice and doubling each notification;
			// with no game there is nothing to watch.
			if (_monitoring || _game == null)
				return;
			_monitoring = true;
			_game.Paused += OnGamePaused;
			_game.Resumed += OnGameResumed;
		}

		public void StopMonitor()
		{
			if (!_monitoring)
				return;
			_monitoring = false;
			_game.Paused -= OnGamePaused;
			_game.Resumed -= OnGameResumed;
		}

		private void OnGamePaused()
		{
			if (PausePulsate != null)
				PausePulsate(new GameTime(TimeSpan.Zero, _game.TotalTime));
		}

		private void OnGameResumed()
		{
			if (ResumePulsate != null)
				ResumePulsate(new GameTime(TimeSpan.Zero, _game.TotalTime));
		}
	}
}
