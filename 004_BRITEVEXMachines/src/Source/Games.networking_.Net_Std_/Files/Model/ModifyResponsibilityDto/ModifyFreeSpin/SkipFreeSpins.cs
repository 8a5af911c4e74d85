/*
 * Zeroes count, mode and initial win; ResponseModifier cancels the remaining spins and only adds
 * this amount.
 */
using BRITEVEX.GameNRE.Model;

namespace BRITEVEX.Machines.Networking.Model
{
    public class SkipFreeSpins: ModifyFreeSpin
    {
        public SkipFreeSpins(double freeSpinsAmount) : base(0, 0, 0, freeSpinsAmount)
        {          
        }
    }
}
