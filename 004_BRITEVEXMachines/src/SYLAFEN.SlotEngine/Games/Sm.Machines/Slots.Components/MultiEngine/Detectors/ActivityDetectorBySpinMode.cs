/*
 * Marks game fields active using two fixed id lists, one for regular play and one for free spins,
 * and picks the list from the spin's flags.
 */
using System.Linq;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors.Contracts;

namespace BRITEVEX.Machines.Slots.Components.MultiEngine.Detectors
{
    internal class ActivityDetectorBySpinMode : IActivityDetector
    {
        private readonly int[] _regularGameFieldIds;
        private readonly int[] _freeSpinGameFieldIds;

        public ActivityDetectorBySpinMode(int[] regularGameFieldIds, int[] freeSpinGameFieldIds)
        {
            _regularGameFieldIds = regularGameFieldIds;
            _freeSpinGameFieldIds = freeSpinGameFieldIds;
        }

        public bool WasActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            // On a start-game response, the shown spin counts as free-spin play when the next spin
            // will be free. Otherwise WasFreeSpin decides. For example, IsStartGame and
            // NextSpinWillBeFreeSpin both true select _freeSpinGameFieldIds without checking
            // WasFreeSpin.
            if ((spinResponseEx.Spin.IsStartGame && spinResponseEx.Spin.NextSpinWillBeFreeSpin) || (!spinResponseEx.Spin.IsStartGame && spinResponseEx.Spin.WasFreeSpin))
            {
                return _freeSpinGameFieldIds.Any(id => id == gameFieldIndex);
            }
            else
            {
                return _regularGameFieldIds.Any(id => id == gameFieldIndex);
            }
        }
                
        public bool WillBeActive(int gameFieldIndex, SpinResponseEx spinResponseEx)
        {
            if (spinResponseEx.Spin.NextSpinWillBeFreeSpin)
            {
                return _freeSpinGameFieldIds.Any(id => id == gameFieldIndex);
            }
            else
            {
                return _regularGameFieldIds.Any(id => id == gameFieldIndex);
            }
        }
    }
}
