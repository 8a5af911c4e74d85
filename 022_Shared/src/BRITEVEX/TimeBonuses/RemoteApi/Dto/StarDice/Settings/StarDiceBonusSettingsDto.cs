/*
 * Wire root of the star dice settings, wrapping a single dice.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Settings
{
    public class StarDiceBonusSettingsDto
    {
        public StarDiceDto dice;
    }
}
