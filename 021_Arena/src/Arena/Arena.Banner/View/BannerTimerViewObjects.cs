/*
 * Holds the banner timer's scene nodes; the presenter null-checks each one.
 */
using Evtero.Scene.V3;

namespace BRITEVEX.Arena.Arena.Banner.View
{
  public class BannerTimerViewObjects
  {
    public ControlNode TimerContainer;

    public BitmapTextNode TimerTextField;

    public BitmapTextNode TimerPromoTextField;
  }
}
