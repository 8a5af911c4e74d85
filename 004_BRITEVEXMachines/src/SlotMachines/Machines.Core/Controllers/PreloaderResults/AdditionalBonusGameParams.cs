/*
 * Bundles the spin response, bonus id and bonus preloader context that travel together with a
 * bonus result.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class AdditionalBonusGameParams
    {
        public SpinResponseEx SpinResponse;

        public int BonusId;
        public BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.BonusPreloaderContext BonusPreloaderContext;
    }
}
