/*
 * Passes bonus entry and bonus recovery to a chain of handlers built from the component factory.
 * On initialize, each of three handler types is added only if registered in the current scope.
 * Handlers are tried in registration order until one returns true. The state handlers are attached
 * on start and detached on stop.
 */
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.Promotions.LucyScratchCard;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Components.Composite
{
    public class StartBonusCompositeComponent : SlotComponentBase
    {
        private readonly ComponentFactory _componentFactory;
        private readonly List<IStartBonusGameHandler> _handlers;
        
        public StartBonusCompositeComponent(ComponentFactory componentFactory)
        {
            _componentFactory = componentFactory;
            _handlers = new List<IStartBonusGameHandler>();
        }

        protected override void OnInitialize()
        {
            // Registration order sets precedence, so the scratch-card promotion gets the first
            // chance to claim a bonus.
            WithHandler<LucyScratchCardPromotionComponent>();
            WithHandler<StartBonusGameComponent>();
            WithHandler<StartExternalBonusGameComponent>();
        }

        /// <summary>
        /// Unregistered types are skipped silently. Returns this for chaining, and adding the same
        /// type twice creates two instances.
        /// </summary>
        public StartBonusCompositeComponent WithHandler<T>() where T : SlotComponentBase, IStartBonusGameHandler
        {
            if (_componentFactory.IsRegistered<T>(Scope))
            {
                _handlers.Add(_componentFactory.Create<T>(Scope));
            }
            
            return this;
        }

        protected override void OnStart()
        {
            StateMachine.Bonus.ParamedEntered += BonusOnEntered;
            StateMachine.BonusRecovery.ParamedEntered += BonusRecoveryOnEntered;
        }

        protected override void OnStop()
        {
            StateMachine.Bonus.ParamedEntered -= BonusOnEntered;
            StateMachine.BonusRecovery.ParamedEntered -= BonusRecoveryOnEntered;
        }

        private void BonusOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // The first handler that returns true stops the loop. If none does, nothing else
            // happens.
            foreach (var handler in _handlers)
            {
                if (handler.HandleBonusEntered(current, previous))
                {
                    return;
                }
            }
        }

        private void BonusRecoveryOnEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            foreach (var handler in _handlers)
            {
                if (handler.HandleBonusRecoveryEntered(current, previous))
                {
                    return;
                }
            }
        }
    }
}
