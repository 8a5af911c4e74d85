/*
 * Data holder for past draws, each with a timestamp, a type and a list of winners with names and
 * amounts.
 */
namespace BRITEVEX.Shared.Raffles.Model.Dto
{
    public class RaffleResultsDto
    {
        public ResultInfo[] draws;

        public class WinnerInfo
        {
            public string name;
            public double amount;
        }

        public class ResultInfo
        {
            public long ts;
            public string type;
            public WinnerInfo[] wins;
        }
    }
}
