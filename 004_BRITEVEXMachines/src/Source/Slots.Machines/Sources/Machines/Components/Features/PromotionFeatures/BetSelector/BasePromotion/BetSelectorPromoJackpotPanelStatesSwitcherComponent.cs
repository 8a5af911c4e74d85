/*
 * Switches the jackpots panel between states as the bet range changes, but only while the
 * bet-selector promo is enabled. The base switcher is bound to the panel id from the constants.
 * After the base applies its own state change, this override sends the panel to a promo-specific
 * state built from the range id.
 */
using Core.Controllers.Infra.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot;

namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
    internal class BetSelectorPromoJackpotPanelStatesSwitcherComponent : JackpotPanelStatesSwitcherComponentBase
    {
        private readonly BetSelectorPromoRepository _repository;

        public BetSelectorPromoJackpotPanelStatesSwitcherComponent(
            IBetRange betRange,
            BetManager betManager,
            PromotionsRepositoryComponent repositoryComponent) :
            base(betRange, betManager, BetSelectorPromoConstants.BetSelectorPromoJackpotPanelId)
        {
            _repository = repositoryComponent.GetRepository<BetSelectorPromoRepository>();
        }

        protected override void OnInitialize()
        {
            if (_repository.PromoEnabled)
            {
                base.OnInitialize();
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            return _repository.PromoEnabled && base.HandleEvent(e);
        }

        protected override void ChangeJackpotPanelStateByBetRange(int betRangeId)
        {
            base.ChangeJackpotPanelStateByBetRange(betRangeId);
            // Runs after the base call, so the promo state is the last one applied. For example,
            // range id 1 gives the state promo_1.
            JackpotPanel.ToState(string.Format(BetSelectorPromoConstants.BetSelectorPromoJackpotPanelStatesPattern, betRangeId));
        }
    }
}
