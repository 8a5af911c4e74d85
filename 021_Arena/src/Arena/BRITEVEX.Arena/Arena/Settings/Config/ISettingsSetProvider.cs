/*
 * Supplies the settings entry types to present, as an array.
 */
namespace BRITEVEX.Arena.Arena.Settings.Config
{
    using BRITEVEX.Arena.Arena.Settings.Model;

    public interface ISettingsSetProvider
    {
        SettingsType[] GetSettings();
    }
}
