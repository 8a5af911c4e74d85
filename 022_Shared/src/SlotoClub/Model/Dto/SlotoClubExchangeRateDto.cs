/*
 * Dollar amounts, kept as strings, paired with club points; the array starts empty, not null.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubExchangeRateDto
    {
        public DollarClubPoints[] dollarClubPointsDtos = new DollarClubPoints[0];
    }

    public class DollarClubPoints
    {
        public string dollars;
        public double clubPoints;
    }
}
