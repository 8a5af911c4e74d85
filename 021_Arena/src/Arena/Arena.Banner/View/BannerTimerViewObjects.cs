using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Arena.Banner.View
{
  /// <summary>The nodes of a banner's art that show its expiration timer (StickyBanner hands them to its presenter).</summary>
  public class BannerTimerViewObjects
  {
    public ControlNode TimerContainer;

    public BitmapTextNode TimerTextField;

    public BitmapTextNode TimerPromoTextField;
  }
}
