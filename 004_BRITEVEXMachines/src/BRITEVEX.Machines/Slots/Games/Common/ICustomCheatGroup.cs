/*
 * Cheat group that returns its active spin cheat, handles events with a bool result, and can be
 * reset.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Model.Game;

namespace BRITEVEX.Machines.Slots.Games.Common
{
    public interface ICustomCheatGroup
    {
        SpinCheat GetActiveCheat();
        bool HandleEvent(IEvent e);
        void Reset();
    }
}
