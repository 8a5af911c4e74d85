/*
 * Wire dice face holding an id and its multiplier.
 */
namespace BRITEVEX.TimeBonuses.RemoteApi.Dto
{
    public class StarDiceFaceDto
    {
        public int id;
        public double multiplier;
    }
}
