/*
 * Holds a single spin cheat in debug builds: a bonus cheat event sets it to AlwaysBonus, and it
 * stays active until Reset puts it back to None.
 */
using Core.Controllers.Infra.Events;
using Core.Extensions;
using SYDENOR.Common.Model.Game;
using BRITEVEX.Machines.Controllers.Events;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    /// <summary>
    ///     Attaches only on Debug build
    /// </summary>
    public class DebugCustomCheatGroup : ICustomCheatGroup
    {
        private SpinCheat _cheat;

        #region ICustomCheatGroup Members

        public SpinCheat GetActiveCheat()
        {
            return _cheat;
        }

        public bool HandleEvent(IEvent e)
        {
            if (e is BonusCheatEvent)
            {
                _cheat = SpinCheat.AlwaysBonus;
            }

            // While a cheat is active this returns true for any event, not only the bonus one,
            // until Reset is called.
            return _cheat != SpinCheat.None;
        }

        public void Reset()
        {
            _cheat = SpinCheat.None;
        }

        #endregion
    }
}
