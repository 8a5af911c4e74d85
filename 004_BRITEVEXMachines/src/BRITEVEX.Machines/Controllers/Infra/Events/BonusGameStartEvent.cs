using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;

namespace BRITEVEX.Machines.Controllers.Events
{
    internal class BonusGameStartEvent : IEvent
    {
        public readonly bool IsRestore;

        public IPreloaderStrategy<BonusPreloaderResultBase> PreloaderStrategy;

        public BonusGameStartEvent(bool isRestore)
        {
            IsRestore = isRestore;
        }
    }
}
