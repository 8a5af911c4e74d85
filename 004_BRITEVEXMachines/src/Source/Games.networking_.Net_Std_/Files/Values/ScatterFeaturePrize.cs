/*
 * Plain data pairing a prize value with a win type that holds only an id.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public class ScatterFeaturePrize
    {
        public double Value;
        public ScatterPrizeWinType WinType;
    }

    public class ScatterPrizeWinType
    {
        public int Id;
    }
}
