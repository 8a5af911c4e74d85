using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Controllers.PreloaderResults
{
    public class AdditionalBonusGameParams
    {
        public SpinResponseEx SpinResponse;

        // The newer bonus preloader's: which bonus of the spin, and what the bonus flow hands the minigame.
        public int BonusId;
        public BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.BonusPreloaderContext BonusPreloaderContext;
    }
}
