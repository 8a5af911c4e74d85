/*
 * A release-build cheat group that never reports an active cheat, handles no events and has
 * nothing to reset.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Model.Game;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    /// <summary>
    ///     Attaches only on release build
    /// </summary>
    public class ReleaseCustomCheatGroup : ICustomCheatGroup
    {
        #region ICustomCheatGroup Members

        public SpinCheat GetActiveCheat()
        {
            return SpinCheat.None;
        }

        public bool HandleEvent(IEvent e)
        {
            return false;
        }

        public void Reset()
        {
        }

        #endregion
    }
}
