/*
 * Minimal settings entry model: its settings type and display title.
 */
namespace BRITEVEX.Arena.Arena.Settings.Model
{
    public interface ISettingsModel
    {
        SettingsType Type { get; }

        string Title { get; }
    }
}
