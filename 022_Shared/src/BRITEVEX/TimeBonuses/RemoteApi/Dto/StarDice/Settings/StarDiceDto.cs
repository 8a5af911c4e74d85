/*
 * Wire dice that reuses the API model StarDiceFace for its faces.
 */
using BRITEVEX.TimeBonuses.API.Model.StarDiceBonus.Settings;

namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Settings
{
    public class StarDiceDto
    {
        public StarDiceFace[] diceFaces;
    }
}
