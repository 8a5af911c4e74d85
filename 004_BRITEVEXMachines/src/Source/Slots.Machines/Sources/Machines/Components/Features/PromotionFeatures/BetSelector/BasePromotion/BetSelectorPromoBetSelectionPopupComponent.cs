/*
 * Puts the default bet-selection popup behind the bet-selector promotion flag, which is read from
 * the shared promotions repository. When the flag is off, start and stop are skipped and every
 * event falls through to the base handler. When the flag is on, the start-bet popup event is
 * handled here by showing the popup directly.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Slots.Games.Common.BetSelection;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Contracts.Balance;

namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
    internal class BetSelectorPromoBetSelectionPopupComponent : DefaultBetSelectionPopupComponent
    {
        private readonly BetSelectorPromoRepository _repository;

        public BetSelectorPromoBetSelectionPopupComponent(
            IOverlayFactory loadingOverlayFactory,
            BetCalculator betCalculator,
            BetManager betManager,
            IBalanceProvider balanceProvider,
            IBetRange betRange,
            PromotionsRepositoryComponent repositoryComponent) :
            base(loadingOverlayFactory, betCalculator, betManager, balanceProvider, betRange)
        {
            _repository = repositoryComponent.GetRepository<BetSelectorPromoRepository>();
        }

        protected override bool HandleEvent(IEvent e)
        {
            // This event is consumed only while the promo is on. Returning true keeps it from
            // reaching the base handler, so the popup is shown once rather than handled twice.
            if (_repository.PromoEnabled && SlotEventDispatcher.SimpleEventWithId.IsSimpleEvent(e, "ShowStartBetChoosePopupEvent"))
            {
                ProcessShowPopup();
                return true;
            }

            return base.HandleEvent(e);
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
    }
}
