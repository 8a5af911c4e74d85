/*
 * Wire star dice state: the seconds until the bonus expires.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto.StarDice.Info
{
    public class StarDiceBonusInfoDto
    {
        public long timeToExpirationInSec;
    }
}
