/*
 * Signals that a bonus game is starting and whether it is a restore. PreloaderContext is set only
 * by the two-argument constructor and is null otherwise. PreloaderStrategy is not set by any
 * constructor and is left for callers to assign.
 */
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

        public readonly BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.BonusPreloaderContext PreloaderContext;

        public BonusGameStartEvent(BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component.BonusPreloaderContext preloaderContext, bool isRestore)
            : this(isRestore)
        {
            PreloaderContext = preloaderContext;
        }
    }
}
