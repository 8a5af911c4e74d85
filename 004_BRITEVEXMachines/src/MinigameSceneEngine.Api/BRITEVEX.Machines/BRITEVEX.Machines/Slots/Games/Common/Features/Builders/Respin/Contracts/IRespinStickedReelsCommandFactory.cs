/*
 * Returns the sticked reels of a spin response as an integer array.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Respin.Contracts
{
    public interface IRespinStickedReelsCommandFactory
    {
        int[] GetStickedReels(SpinResponseEx responseEx);
    }
}
