using System.Globalization;

namespace BRITEVEX.TextResources
{
  // The culture the app's texts are shown in (SetMainAppLanguageCommand sets it from the main language): as a resource
  // class's Culture, it is the UI culture text lookups and formatting of the app's threads follow.
  public static partial class AppResources
  {
    private static CultureInfo _culture;

    public static CultureInfo Culture
    {
      get { return _culture ?? CultureInfo.CurrentUICulture; }
      set
      {
        _culture = value;
        if (value != null)
        {
          CultureInfo.DefaultThreadCurrentUICulture = value;
          CultureInfo.CurrentUICulture = value;
        }
      }
    }
  }
}
