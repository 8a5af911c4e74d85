/*
 * Wraps the standard bet-range component so it initializes, starts, stops and handles events only
 * when the repository of the given promotion type reports the promo as enabled. The repository is
 * resolved once in the constructor from the shared promotions repository component. The instance
 * therefore stays fixed, while its flag is read again on every lifecycle call. With the promo off,
 * HandleEvent returns false without calling the base.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges;

namespace BRITEVEX.Machines.Slots.Components.Promotions.BetSelector
{
    internal class PromoBetRangeComponent<TPromoRepository> : BetRangeComponent where TPromoRepository : IPromotionRepository
    {
        private readonly TPromoRepository _repository;

        public PromoBetRangeComponent(
            IStartGameConfig startGameConfig,
            BetManager betManager,
            IBalanceProvider balanceProvider,
            BetCalculator betCalculator,
            PromotionsRepositoryComponent repositoryComponent)
            : base(startGameConfig, betManager, balanceProvider, betCalculator)
        {
            _repository = repositoryComponent.GetRepository<TPromoRepository>();
        }

        protected override void OnInitialize()
        {
            var repository = _repository;
            if (repository.PromoEnabled)
            {
                base.OnInitialize();
            }
        }

        protected override void OnStart()
        {
            var repository = _repository;
            if (repository.PromoEnabled)
            {
                base.OnStart();
            }
        }

        protected override void OnStop()
        {
            var repository = _repository;
            if (repository.PromoEnabled)
            {
                base.OnStop();
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            var repository = _repository;
            // Short-circuit evaluation means the base handler never runs while the promo is
            // disabled.
            return repository.PromoEnabled && base.HandleEvent(e);
        }
    }
}
