/*
 * Reports every game field as active, both for the last spin and the next, whatever the response
 * contains.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors
{
    public class AlwaysActiveDetector : IActivityDetector
    {
        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            return true;
        }

        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            return true;
        }
    }
}
