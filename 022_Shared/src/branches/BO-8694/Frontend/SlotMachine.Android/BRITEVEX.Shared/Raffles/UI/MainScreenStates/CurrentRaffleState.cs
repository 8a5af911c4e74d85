/*
 * Drives the main raffle screen. SetModel picks which draw to count down to and which text, dates,
 * prizes and ticket count the view shows. Enter refreshes the countdown and buttons, hooks the
 * ticket buttons and starts _drawTimer, whose Elapsed handler updates the countdown. OnExit stops
 * the timer and unhooks the buttons. SetModel has to run before Enter, because the countdown and
 * buttons read the fields it fills.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.UI.MainScreenStates
{
	public class CurrentRaffleState : MainScreenState
	{
		/// <summary>
		/// Seconds of slack: a golden draw less than this many seconds after the silver one counts
		/// as the same, double draw.
		/// </summary>
		private const long TIME_INNACCURACY = 3L;
		private readonly GameTimer _drawTimer = new GameTimer(1000f, GameTimer.TimerMode.LastTime);
		private DateTime _currentDrawTime;
		private bool _hasLastDraw;
		private int _ticketCount;
		protected override void OnInit()
		{
			_drawTimer.Stop();
			_drawTimer.Elapsed += UpdateDrawTimer;
		}

		public override void SetModel(IRafflesModel model)
		{
			RaffleInfo silverInfo = model.GetNearestRaffleByType(RaffleType.Silver);
			// An Id of -1 marks that there is no upcoming silver raffle. The view is then left
			// untouched, and the fields keep their earlier values.
			if(silverInfo.Id == -1L)
			{
				return;
			}
			RaffleInfo goldenInfo = model.GetNearestRaffleByType(RaffleType.Golden);
			bool haveGolden = goldenInfo.Id != -1;
			// Example: silver at 12:00:00 and golden at 12:00:02 gives 12:00:03 < 12:00:02, which
			// is false, so there is no boost and the golden time drives the countdown. With golden
			// at 12:00:05, boost is true and silver drives it.
			bool boost = silverInfo.DrawTime + TimeSpan.FromSeconds(TIME_INNACCURACY) < goldenInfo.DrawTime;
			if(haveGolden && !boost)
			{
				View.MainText_DoubleDraw();
				_currentDrawTime = goldenInfo.DrawTime;
				View.SetGoldenDrawDate(goldenInfo.DrawTime.ToLocalTime());
			}
			else
			{
				if(haveGolden)
				{
					View.MainText_MainSilverAndGolden();
					View.SetGoldenDrawDate(goldenInfo.DrawTime.ToLocalTime());
				}
				else
				{
					View.MainText_Silver();
				}
				_currentDrawTime = silverInfo.DrawTime;
			}
			_hasLastDraw = model.GetDrawResults().Any();

			UpdateLastResultButton();

			View.SetAllTicketsCount(model.GetTicketsCount());
			// The second-place prize follows the same choice as the countdown: golden for a double
			// draw, otherwise silver.
			View.SetCurrentAdditionalWinners(silverInfo.AdditionalPlacesCount, goldenInfo.AdditionalPlacesCount, haveGolden && !boost ? goldenInfo.SecondPlacePrize : silverInfo.SecondPlacePrize);
			View.SetSilverPrize(silverInfo.FirstPlacePrize);
			View.SetGoldenPrize(goldenInfo.FirstPlacePrize);
			_ticketCount = model.GetTicketsCount();
		}

		public override void Enter()
		{
			UpdateDrawTimer();
			UpdateTicketsButton();
			View.MainScene_Main();
			UpdateLastResultButton();
			View.MoreTicketsButton.Clicked += OnMoreTicketsClicked;
			View.MyTicketsButton.Clicked += UpdateLastResultButton;
			_drawTimer.Start();
		}

		public override void OnExit()
		{
			_drawTimer.Stop();
			View.MoreTicketsButton.Clicked -= OnMoreTicketsClicked;
			View.MyTicketsButton.Clicked -= UpdateLastResultButton;
			View.ButtonsCount_BtnDisable();
		}

		private void UpdateDrawTimer()
		{
			TimeSpan timeLeft = GetTimeLeft();
			// Once the draw time has passed, the last shown value stays on screen instead of
			// dropping to zero or below.
			if (timeLeft.Ticks > 0L)
			{
				View.SetCurrentDrawTimer(timeLeft);
			}
		}

		private void UpdateTicketsButton()
		{
			if (_ticketCount > 0)
			{
				View.SetAllTicketsCount(_ticketCount);
				View.ButtonsCount_MyTickets();
			}
			else
			{
				View.ButtonsCount_GetTickets();
			}
		}

		private TimeSpan GetTimeLeft()
		{
			// The value is compared with UtcNow, so _currentDrawTime is treated as UTC.
			// ToLocalTime is applied only to the dates that are displayed.
			return _currentDrawTime - DateTime.UtcNow;
		}

		private void OnMoreTicketsClicked()
		{
			View.DoClose(RafflesScreenResult.ToPaymentPage);
		}

		private void UpdateLastResultButton()
		{
			if (_hasLastDraw)
			{
				View.BtnSeeLastDraw_Up();
			}
			else
			{
				View.BtnSeeLastDraw_Dis();
			}
		}
	}
}
