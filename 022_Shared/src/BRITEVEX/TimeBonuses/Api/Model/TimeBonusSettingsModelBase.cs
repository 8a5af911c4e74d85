/*
 * Empty base type shared by the settings models of time bonuses.
 */
namespace BRITEVEX.TimeBonuses.API.Model
{
    public class TimeBonusSettingsModelBase
    {
    }
}
