/*
 * Shows a countdown to a banner's expiration. HandleBannerShown reads the poster, fills the promo
 * text, shows the timer container and starts a repeating GameTimer whose ticks rewrite the
 * remaining time. HandleBannerHidden, or reaching the expiration, stops the timer and hides the
 * container. At most one GameTimer is held because every show first stops the previous one. After
 * Dispose, any later show only hides the timer.
 */
using System;
using Evtero;
using Evtero.Ext.Utils;
using SM.Localization.API.PluralText;
using SYDENOR.Common.Utils;
using BRITEVEX.InApp.API.Model;

namespace BRITEVEX.Arena.Arena.Banner.View
{
  public class BannerExpirationTimerPresenter : IDisposable
  {
    public delegate BannerExpirationTimerPresenter Factory(BannerTimerViewObjects viewObjects);

    private const string PluralDayTemplate = "plural_day_{0}";
    private const float TickInterval = 1000f;

    private readonly BannerTimerViewObjects _view;
    private readonly IPluralTextResolver _pluralDayResolver;
    private GameTimer _timer;
    private DateTime _expiration;
    private bool _disposed;

    public BannerExpirationTimerPresenter(BannerTimerViewObjects viewObjects, IPluralTextResolver textResolver)
    {
      _view = viewObjects;
      // The plural resolver exists only when the container node does; a null resolver makes
      // FormatTime fall back to plain TimeSpan formatting.
      _pluralDayResolver = _view.TimerContainer != null ? textResolver.InitFromArt(_view.TimerContainer, PluralDayTemplate) : null;
      HideTimer();
    }

    public void HandleBannerShown(PosterModel posterModel)
    {
      StopTimer();
      var message = posterModel?.Poster;
      if (_disposed || message == null || !message.IsTimerEnabled || message.Expiration <= DateTime.UtcNow)
      {
        HideTimer();
        return;
      }

      _expiration = message.Expiration;
      if (_view.TimerPromoTextField != null)
        _view.TimerPromoTextField.ChangeText(message.Data.TimerText ?? string.Empty);
      if (_view.TimerContainer != null)
        _view.TimerContainer.Visible = true;

      _timer = new GameTimer(TickInterval);
      _timer.Elapsed += OnTick;
      _timer.Start();
      // Runs one tick at once so the remaining time appears without waiting for the first
      // interval.
      OnTick();
    }

    public void HandleBannerHidden()
    {
      StopTimer();
      HideTimer();
    }

    private void OnTick()
    {
      var timeLeft = _expiration - DateTime.UtcNow;
      if (timeLeft.Ticks <= 0)
      {
        HandleBannerHidden();
        return;
      }

      if (_view.TimerTextField != null)
        _view.TimerTextField.ChangeText(FormatTime(timeLeft));
    }

    private string FormatTime(TimeSpan timeLeft)
    {
      // Without a resolver, 1 day 2:03:04 left prints "1.02:03:04" and 2:03:04 left prints
      // "02:03:04".
      return _pluralDayResolver != null
        ? TimeFormatter.FormatTimeToEnd(timeLeft.Ticks, _pluralDayResolver)
        : timeLeft.ToString(timeLeft.Days > 0 ? @"d\.hh\:mm\:ss" : @"hh\:mm\:ss");
    }

    private void StopTimer()
    {
      if (_timer == null)
        return;
      // The handler is detached before stopping, so a tick from the old timer cannot write to the
      // view after a new banner starts.
      _timer.Elapsed -= OnTick;
      _timer.Stop();
      _timer.Dispose();
      _timer = null;
    }

    private void HideTimer()
    {
      if (_view.TimerContainer != null)
        _view.TimerContainer.Visible = false;
    }

    public void Dispose()
    {
      if (_disposed)
        return;
      // The flag makes Dispose run once and makes later HandleBannerShown calls take the hide
      // path.
      _disposed = true;
      StopTimer();
    }
  }
}
