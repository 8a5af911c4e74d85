/*
 * Decides which game field is active: field 1 during a respin and field 0 otherwise. WasActive
 * checks the current spin and WillBeActive checks the next one, so no other index is ever reported
 * active.
 */
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;
using BRITEVEX.Machines.Networking.Model;
namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.MultiReelTypes.Detectors
{
    internal class CashSlotIsActiveDetector : IActivityDetector
    {
        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            if (spinResponseEx.Respin.WasRespin)
            {
                return gameFieldIndex == 1;
            }

            return gameFieldIndex == 0;
        }

        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            if (spinResponseEx.Respin.NextSpinWillBeRespin)
            {
                return gameFieldIndex == 1;
            }

            return gameFieldIndex == 0;
        }
    }
}
