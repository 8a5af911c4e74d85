/*
 * Plain per-reel data: an icon id, multiplier values and multiplier type ids.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public class ScatterBucksReelInfo
    {
        public int IconId;
        public double[] Multipliers;
        public int[] MultipliersTypes;
        public int ReelId;
    }
}
