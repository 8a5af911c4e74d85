/*
 * Holds a machine id and its feature total bets. The constructor replaces a null list with an
 * empty one, and Empty is a shared instance with machine id -1.
 */
using System.Collections.Generic;

namespace BRITEVEX.Eligibility.API.Model
{
    public class EligibilityModel
    {
        public static readonly EligibilityModel Empty = new EligibilityModel(-1, new List<double>());

        public int MachineId { get; }
        public IList<double> FeatureTotalBets { get; }

        public EligibilityModel(int machineId, IList<double> featureTotalBets)
        {
            MachineId = machineId;
            FeatureTotalBets = featureTotalBets ?? new List<double>();
        }
    }
}
