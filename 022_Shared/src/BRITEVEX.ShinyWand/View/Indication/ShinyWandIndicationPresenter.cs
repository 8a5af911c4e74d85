/*
 * Shows a wand count and a countdown to the expiration time. While there are wands, it refreshes
 * the countdown about once a second until expiry or disposal. The _ticking flag stops repeated
 * SetData calls from starting a second loop. Each SetData call just replaces the expiration that
 * the running loop reads.
 */
using System;
using JetBrains.Annotations;
using SYDENOR.Common.Time;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.ShinyWand.Api.Model;

namespace BRITEVEX.ShinyWand.View.Indication
{
    [UsedImplicitly]
    public class ShinyWandIndicationPresenter : PresenterBase<IShinyWandIndication>
    {
        private const int TickMs = 1000;

        private readonly IDelayWrapper _delayWrapper;
        private DateTime _expiration = DateTime.MinValue;
        private bool _ticking;

        public ShinyWandIndicationPresenter(PresenterParameters parameters, IDelayWrapper delayWrapper) : base(parameters)
        {
            _delayWrapper = delayWrapper;
        }

        public void SetData(ShinyWandUserStateModel state)
        {
            _expiration = state.Expiration;
            View.SetAmount(state.Amount.ToString());
            UpdateTime();
            if (!_ticking && state.HasWands)
            {
                Tick();
            }
        }

        public static string FormatTimeLeft(TimeSpan left)
        {
            if (left < TimeSpan.Zero)
            {
                left = TimeSpan.Zero;
            }
            // Negative time shows as zero. Thirty hours shows "1d 06h", and 5 h 3 m 9 s shows
            // "05:03:09".
            return left.TotalHours >= 24
                ? string.Format("{0}d {1:D2}h", (int)left.TotalDays, left.Hours)
                : string.Format("{0:D2}:{1:D2}:{2:D2}", (int)left.TotalHours, left.Minutes, left.Seconds);
        }

        private void UpdateTime()
        {
            View.SetTime(FormatTimeLeft(_expiration - DateTime.UtcNow));
        }

        private async void Tick()
        {
            _ticking = true;
            while (!IsDisposed && _expiration > DateTime.UtcNow)
            {
                // Checks again after the delay, because the presenter may have been disposed while
                // waiting.
                await _delayWrapper.Delay(TickMs);
                if (IsDisposed)
                {
                    break;
                }
                UpdateTime();
            }
            _ticking = false;
        }
    }
}
