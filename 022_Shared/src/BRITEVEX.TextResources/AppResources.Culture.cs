/*
 * Optional culture override for AppResources; without one, Culture returns the current UI culture.
 */
using System.Globalization;

namespace BRITEVEX.TextResources
{
  public static partial class AppResources
  {
    private static CultureInfo _culture;

    public static CultureInfo Culture
    {
      get { return _culture ?? CultureInfo.CurrentUICulture; }
      set
      {
        _culture = value;
        // Null only clears the override; the thread cultures keep their last value.
        if (value != null)
        {
          CultureInfo.DefaultThreadCurrentUICulture = value;
          CultureInfo.CurrentUICulture = value;
        }
      }
    }
  }
}
