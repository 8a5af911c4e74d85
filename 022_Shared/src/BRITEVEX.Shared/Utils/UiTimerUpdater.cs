/*
 * Counts down on a GameTimer. Each tick reads the remaining time from the model, clamps it at
 * zero, shows it on the view, and at zero stops the timer and raises OnZeroReached. Without a
 * model, Start and Update do nothing; the view is optional.
 */
using System;
using Evtero;
using SYDENOR.Common.Utils;

namespace BRITEVEX.Shared.Utils
{
	public class UiTimerUpdater
	{
		public delegate UiTimerUpdater Factory(int interval, IFramePulse framePulse);

		private readonly GameTimer _timer;
		private IUiTimerUpdaterView _view;
		private IUiTimerUpdaterDataProvider _model;

		public event Action OnZeroReached = delegate { };

		public UiTimerUpdater(int interval, IFramePulse framePulse)
		{
			_timer = new GameTimer(interval, framePulse);
			_timer.Elapsed += Update;
		}

		public UiTimerUpdater WithView(IUiTimerUpdaterView view)
		{
			_view = view;
			return this;
		}

		public UiTimerUpdater WithModel(IUiTimerUpdaterDataProvider model)
		{
			_model = model;
			return this;
		}

		public void Start()
		{
			_timer.Stop();
			Update();
			// The timer starts only if time remains. With a model and no time left, the Update
			// call above has already raised OnZeroReached.
			if (_model != null && _model.GetRemainingTime > TimeSpan.Zero)
				_timer.Start();
		}

		public void Stop()
		{
			_timer.Stop();
		}

		private void Update()
		{
			if (_model == null)
				return;

			var remaining = _model.GetRemainingTime;
			if (remaining < TimeSpan.Zero)
				remaining = TimeSpan.Zero;
			_view?.UpdateTime(remaining);

			if (remaining == TimeSpan.Zero)
			{
				_timer.Stop();
				OnZeroReached();
			}
		}
	}
}
