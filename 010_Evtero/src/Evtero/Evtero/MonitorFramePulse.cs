using System;

namespace Evtero
{
	/// <summary>
	/// A manual frame pulse that, while monitoring, tells when the game's frames stop and start again: PausePulsate when
	/// the game pauses (the app goes to the background) and ResumePulsate when it resumes, each with the game's time,
	/// so what plays on this pulse (a sound) can pause and resume with it.
	/// </summary>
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
