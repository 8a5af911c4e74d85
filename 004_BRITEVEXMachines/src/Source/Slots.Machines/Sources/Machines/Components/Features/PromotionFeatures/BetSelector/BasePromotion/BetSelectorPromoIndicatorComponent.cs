/*
 * Gates the bet-selection indicator on the bet-selector promo flag. Initialization, start, stop
 * and event handling run the base behaviour only when the repository reports the promo as enabled.
 * With the promo off, the indicator stays inert and HandleEvent returns false without calling the
 * base handler.
 */
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.BetSelection;

namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
    internal class BetSelectorPromoIndicatorComponent : BetSelectionIndicatorComponent
    {
        private readonly BetSelectorPromoRepository _repository;

        public BetSelectorPromoIndicatorComponent(PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<BetSelectorPromoRepository>();
        }

        protected override void OnInitialize()
        {
            if (_repository.PromoEnabled)
            {
                base.OnInitialize();
                // After base initialization the panel is moved to its default state. This happens
                // only on the enabled path.
                BetSelectionIndicatorPanel.PostStateMachineEvent("default");
            }
        }

        protected override void OnStart()
        {
            if (_repository.PromoEnabled)
            {
                base.OnStart();
            }
        }

        protected override void OnStop()
        {
            if (_repository.PromoEnabled)
            {
                base.OnStop();
            }
        }        

        protected override bool HandleEvent(IEvent e)
        {
            return _repository.PromoEnabled && base.HandleEvent(e);
        }
    }
}
