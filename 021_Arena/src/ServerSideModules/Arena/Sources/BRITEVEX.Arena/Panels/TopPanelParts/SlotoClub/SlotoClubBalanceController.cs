/*
 * Keeps a top-panel club balance view in step with the club model repository taken from the game
 * session. On start the balance is shown or hidden depending on whether the repository is empty.
 * When it is shown, the progress mode is set and values are drawn without animation. An event-bus
 * subscription to "SlotoClubUpdateProgress" messages is always made. Each message is marshalled
 * through the thread environment, where two ProgressAnimator instances tween the bar and the
 * numeric balance, and particle or coin effects may be added. Club status messages raised by the
 * repository switch the mode view. OnStop detaches that handler, and OnDispose releases the
 * subscription, the click handler and both animators.
 */
namespace BRITEVEX.Arena.Panels.TopPanelParts.SlotoClub
{
	using Evtero;
	using Evtero.Ext.Utils;
	using Evtero.Src.Utils;
	using Evtero.Threading;
	using SYDENOR.Common.Controllers.Infra;
	using BRITEVEX.Analytics;
	using BRITEVEX.Analytics.Events.SlotoClub;
	using BRITEVEX.Arena.SlotoClubLogic.Analytics;
	using BRITEVEX.Shared.Common.Model;
	using BRITEVEX.Shared.SlotoClub;
	using BRITEVEX.Shared.SlotoClub.Model;
	using BRITEVEX.Shared.SlotoClub.UI.Interfaces;
	using System;
	using Evtero.Ext;
	using global::BRITEVEX.Shared.SlotoClub.Analytics;

	public class SlotoClubBalanceController : ControllerBase
	{
		/// <summary>
		/// Duration passed to both animators on every animated update.
		/// </summary>
		private const float UpdateAnimationTime = 1250f;

		private readonly GameSession _gameSession;
		private readonly ISlotoClubBalanceView _panel;
		private readonly EventBus.IEventBusSubscriber _subscriber;
		private readonly IThreadEnvironment _threadEnvironment;

		private Shared.SlotoClub.Model.Interfaces.ISlotoClubModelRepository _slotoClubModelRepository;
		/// <summary>
		/// _previousProgressMode only changes when the mode actually changes, so SetProgressMode
		/// can tell whether InClub was reached from Bonus.
		/// </summary>
		private SlotoClubProgressMode _currentProgressMode;
		private SlotoClubProgressMode _previousProgressMode;
		private ProgressAnimator _progressAnimator;
		private ProgressAnimator _balanceAnimator;

		private IDisposable _subscription;

		public SlotoClubBalanceController(GameSession gameSession, ISlotoClubBalanceView panel, EventBus.IEventBusSubscriber subscriber, 
			IThreadEnvironment threadEnvironment)
        {
			_gameSession = gameSession;
			_panel = panel;
			_subscriber = subscriber;
			_threadEnvironment = threadEnvironment;
		}

        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
			_panel.SlotoClubProgressClicked += OnSlotoClubProgressClicked;
			InitBalanceProgressAnimator();
			InitBalanceValueAnimator();
		}

		private void InitBalanceProgressAnimator()
		{
			// Starts at 0 and feeds each animated value to UpdateSlotoClubProgress; the lambda
			// given last refreshes the balance particles.
			_progressAnimator = new ProgressAnimator(_panel.FramePulse, 0, UpdateSlotoClubProgress,
				() => { _panel.UpdateSlotoClubBalanceParticles(); });
		}

		private void InitBalanceValueAnimator()
		{
			// The balance animator writes straight to the view's balance setter, with no particle
			// callback.
			_balanceAnimator = new ProgressAnimator(_panel.FramePulse, 0, _panel.SetSlotoClubBalance);
		}  
  
        protected override void OnStart()
        {
			_slotoClubModelRepository = _gameSession.SlotoClubModelRepository;
			// In the empty case only the view is hidden: no mode is set and no repository message
			// handler is attached, but the bus subscription below is still made.
			if (!_slotoClubModelRepository.IsEmpty)
			{
				_panel.ShowSlotoClubBalance();
				// Called without animation, so entering the initial mode shows no text animation.
				UpdateSlotoClubProgressMode();
				UpdateSlotoClubProgressWithoutAnimation();		
				// Hands the current percent to the progress animator, which was constructed with
				// 0.
				_progressAnimator.SetRespinRecoveryInitialValue(_slotoClubModelRepository.SlotoClubProgressPercent());

				_slotoClubModelRepository.SlotoClubMessageIsShowing += OnSlotoClubMessageShowing;
			}
			else
			{
				_panel.HideSlotoClubBalance();
			}

			_subscription = _subscriber.Subscribe<Shared.SlotoClub.Model.Dto.ISlotoClubMessage>(
				"SM.SlotoClub", "SlotoClubUpdateProgress", UpdateSlotoClubBalanceProgress);
		} 

		private void UpdateSlotoClubProgress(double progressValue)
		{
			_panel.UpdateSlotoClubBalance(progressValue);
		}

		public void UpdateSlotoClubBalanceProgress(Shared.SlotoClub.Model.Dto.ISlotoClubMessage message)
		{
			// The bus callback is not assumed to be on the game thread; the body is marshalled
			// because UpdateSlotoClubProgressWithAnimation asserts the game thread.
			_threadEnvironment.MarshalAsync(() =>
			{
				var messageType = message.Type;
				if (!SlotoClubSettings.MessagesWithoutProgressUpdate.Contains(messageType))
				{					
					// The bar animates only in Regular or InClub mode, while the balance number
					// animates in every mode.
					UpdateSlotoClubProgressWithAnimation(IsNeedAnimateProgressBar,
						IsNeedShowHappinesParticles(messageType),
						IsNeedShowCoinsAnimation(messageType));
				}
			});  
		}

		private bool IsNeedAnimateProgressBar => _currentProgressMode == SlotoClubProgressMode.Regular ||
			_currentProgressMode == SlotoClubProgressMode.InClub;

		private bool IsNeedShowHappinesParticles(SlotoClubMessageType messageType)
		{
			// && binds tighter than ||. In bonus mode, particles follow the coins-animation set;
			// otherwise they follow the happiness-particles set. So in bonus mode a type in
			// MessagesWithCoinsAnimation gets both particles and coins.
			return _slotoClubModelRepository.IsBonusMode && 
				SlotoClubSettings.MessagesWithCoinsAnimation.Contains(messageType) ||
				!_slotoClubModelRepository.IsBonusMode && 
				SlotoClubSettings.MessagesWithHappinessParticles.Contains(messageType);
		}

		private bool IsNeedShowCoinsAnimation(SlotoClubMessageType messageType)
		{
			return _slotoClubModelRepository.IsBonusMode && 
				SlotoClubSettings.MessagesWithCoinsAnimation.Contains(messageType);
		}

		private void UpdateSlotoClubProgressWithAnimation(bool animateProgressBar, bool showHappinessParticless = false,
			bool showCoinsAnimation = false)
		{
			Guard.EnsureThread(Guard.ThreadType.Game);

			if (animateProgressBar)
			{
				// Target percent is computed from the current ClubPointValue.
				_progressAnimator.Animate(_slotoClubModelRepository.SlotoClubProgressPercent(_slotoClubModelRepository.ClubPointValue), 
					UpdateAnimationTime);
			}    

			// Tweens the shown balance from PrevClubPointValue to ClubPointValue, e.g. 40 to 55.
			_balanceAnimator.Animate(_slotoClubModelRepository.PrevClubPointValue, _slotoClubModelRepository.ClubPointValue,
				UpdateAnimationTime);

			if (showHappinessParticless)
			{
				_panel.ShowHappinessParticless();
			}
			if (showCoinsAnimation)
			{
				_panel.ShowCoinsAnimation();
			}
		}

		private void UpdateSlotoClubProgressWithoutAnimation()
		{
			_panel.SetSlotoClubBalance(_slotoClubModelRepository.ClubPointValue);
			UpdateSlotoClubProgress(_slotoClubModelRepository.SlotoClubProgressPercent());
		}

		private void OnSlotoClubMessageShowing(Shared.SlotoClub.Model.Dto.ISlotoClubMessage message)
		{
			// Only club status messages can change the mode; after the mode view is redrawn, the
			// values are snapped without animation.
			if (SlotoClubSettings.ClubStatusMessages.Contains(message.Type))
			{
				UpdateSlotoClubProgressMode(withAnimation: true);
				UpdateSlotoClubProgressWithoutAnimation();
			}
		}

		private void UpdateSlotoClubProgressMode(bool withAnimation = false)
		{
			var updatedMode = SlotoClubProgressMode;
			// Returns early when the mode is unchanged, so the view is not redrawn and the
			// previous mode is not overwritten by the same value.
			if (updatedMode != _currentProgressMode)
			{
				_previousProgressMode = _currentProgressMode;
				_currentProgressMode = updatedMode;
			}
			else
			{
				return;
			}
			SetProgressMode(updatedMode, withAnimation);
		}

		private void SetProgressMode(SlotoClubProgressMode mode, bool withAnimation)
		{
			switch (mode)
			{
				case SlotoClubProgressMode.InClub:
					// Tells the view whether the club was entered by leaving Bonus mode.
					_panel.ShowInClubModeProgress(_previousProgressMode == SlotoClubProgressMode.Bonus);
					_panel.ShowInClubIcon();
					if (withAnimation)
					{
						_panel.ShowTextAnim();
					}
					break;

				case SlotoClubProgressMode.Bonus:
					_panel.ShowBonusModeProgress();
					_panel.ShowInClubIcon();
					if (withAnimation)
					{
						_panel.ShowTextAnim();
					}
					break;

				// Covers Regular and any other mode value.
				default:
                    _panel.ShowRegularModeProgress();
					_panel.ShowNotInClubIcon();
					break;
			}
		}

		private SlotoClubProgressMode SlotoClubProgressMode
		{
			get
			{
				// Not in the club gives Regular even if bonus mode is set. In the club, the mode
				// is Bonus when IsBonusMode is set, else InClub.
				if (_slotoClubModelRepository.InClub)
				{
					return _slotoClubModelRepository.IsBonusMode ? SlotoClubProgressMode.Bonus : SlotoClubProgressMode.InClub;
				}
				else
				{
					return SlotoClubProgressMode.Regular;
				}
			}
		}

		private void OnSlotoClubProgressClicked()
		{
			// The click is bubbled up as an event rather than handled here.
			DispatchBubblingEvent(new Shared.SlotoClub.Model.Events.SlotoClubProgressClickEvent());
		}

		protected override void OnStop()
		{
			_slotoClubModelRepository.SlotoClubMessageIsShowing -= OnSlotoClubMessageShowing;
		}

		protected override void OnDispose()
		{
			_subscription.DisposeIfNotNull();
			_panel.SlotoClubProgressClicked -= OnSlotoClubProgressClicked;

			_progressAnimator.DisposeIfNotNull();
			_balanceAnimator.DisposeIfNotNull();
		}
	}
}
