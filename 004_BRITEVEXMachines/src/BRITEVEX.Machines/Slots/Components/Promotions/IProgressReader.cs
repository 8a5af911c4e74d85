/*
 * Internal contract that extracts an array of progressive states from a spin response.
 */
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Promotions
{
    internal interface IProgressReader
    {
        NreProgressiveState[] GetProgress(SpinResponseEx response);
    }
}
