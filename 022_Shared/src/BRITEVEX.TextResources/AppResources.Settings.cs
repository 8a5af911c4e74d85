/*
 * Sign-out button label for the settings popup: a key getter and a getter that translates that
 * key.
 */
namespace BRITEVEX.TextResources
{
  public static partial class AppResources
  {
    public static string Popups_sceneSettingsContent_signOutBtnBtnName_SingOutField { get { return "Popups_sceneSettingsContent_signOutBtnBtnName_SingOut"; } }

    public static string Popups_sceneSettingsContent_signOutBtnBtnName_SingOut { get { return TranslateString(Popups_sceneSettingsContent_signOutBtnBtnName_SingOutField); } }
  }
}
