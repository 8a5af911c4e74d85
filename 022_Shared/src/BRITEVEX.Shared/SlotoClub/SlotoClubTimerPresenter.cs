/*
 * Shows a countdown to the club pass end time, refreshed on a timer driven by the frame pulse.
 * Initialize subscribes to club message events, then starts the timer if the player is already in
 * the club or hides it otherwise. An Achieved message restarts the timer, and an Expired message
 * hides the view and stops the timer. Deinitialize unsubscribes and stops ticking.
 */
using System;
using Evtero;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Dto;

namespace BRITEVEX.Shared.SlotoClub
{
	public class SlotoClubTimerPresenter
	{
		public delegate SlotoClubTimerPresenter Factory(IFramePulse framePulse, ISlotoClubTimerView view);

		private readonly IFramePulse _framePulse;
		private readonly GameSession _gameSession;
		private readonly ISlotoClubTimerView _view;

		private GameTimer _slotoClubTimer;

		public SlotoClubTimerPresenter(IFramePulse framePulse, ISlotoClubTimerView view, GameSession gameSession)
		{
			_framePulse = framePulse;
			_gameSession = gameSession;
			_view = view;
		}
		
		public void Initialize()
		{
			_gameSession.SlotoClubModelRepository.SlotoClubMessageIsShowing += OnSlotoClubMessageShowing;

			CheckShowSlotoClubTimer(); // If Club Pass was in progress when the game started
		}

		private void OnSlotoClubMessageShowing(ISlotoClubMessage message)
		{
			// Other message types leave the timer untouched.
			switch (message.Type)
			{
				case SlotoClubMessageType.Achieved :
					RunSlotoClubTimer();
					break;
				
				case SlotoClubMessageType.Expired :
					_view.HideSotoClubTimer();
					DestroySlotoClubTimer();
					break;
			}
		}

		public void Deinitialize()
		{
			_gameSession.SlotoClubModelRepository.SlotoClubMessageIsShowing -= OnSlotoClubMessageShowing;
			DestroySlotoClubTimer();
		}

		private void CheckShowSlotoClubTimer()
		{
			if (_gameSession.SlotoClubModelRepository.InClub)
			{
				RunSlotoClubTimer();
			}
			else
			{
				_view.HideSotoClubTimer();
			}
		}

		private void RunSlotoClubTimer()
		{
			// Dropping any existing timer first keeps a repeated Achieved message from leaving two
			// timers calling OnSlotoClubTimeTick.
			DestroySlotoClubTimer();
			_slotoClubTimer = new GameTimer(1000f, _framePulse, GameTimer.TimerMode.PulseUpdate);
			_slotoClubTimer.Elapsed += OnSlotoClubTimeTick;
			_slotoClubTimer.Start();
			_slotoClubTimer.Fire();

			_view.ShowSlotoClubTimer();
		}

		private void DestroySlotoClubTimer()
		{
			if (_slotoClubTimer != null)
			{
				_slotoClubTimer.Elapsed -= OnSlotoClubTimeTick;
				_slotoClubTimer.Stop();
				_slotoClubTimer = null;
			}
		}

		private void OnSlotoClubTimeTick()
		{
			// EndTime is subtracted from DateTime.UtcNow, so it must be in UTC. Once it passes,
			// the timer stops but the view is not hidden, so it keeps its last shown value.
			var timeLeft = _gameSession.SlotoClubModelRepository.EndTime - DateTime.UtcNow;
			if (timeLeft.TotalSeconds < 0.0)
			{
				DestroySlotoClubTimer();
			}
			else
			{
				_view.UpdateSlotoClubTimer(timeLeft);
			}
		}		
	}
}
