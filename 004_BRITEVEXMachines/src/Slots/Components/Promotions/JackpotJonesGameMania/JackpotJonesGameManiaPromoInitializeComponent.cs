/*
 * When the Jackpot Jones Game Mania promo is enabled, injects icon 23 into the static config's
 * spinning reels through PromotionsIconInjector, using the game's random source. All of the
 * injector's other arguments are fixed values.
 */
using System.Collections.Generic;
using Evtero;

namespace BRITEVEX.Machines.Slots.Components.Promotions.JackpotJonesGameMania
{
    internal class JackpotJonesGameManiaPromoInitializeComponent : PromotionsInitializeComponent
    {
        private readonly Game _game;
        private readonly JackpotJonesGameManiaPromoRepository _jackpotJonesGameManiaPromoRepository;

        public JackpotJonesGameManiaPromoInitializeComponent(PromotionsRepositoryComponent repositoryComponent, Game game)
        {
            this._game = game;
            this._jackpotJonesGameManiaPromoRepository = repositoryComponent.GetRepository<JackpotJonesGameManiaPromoRepository>();
        }

        protected override void OnInitialize()
        {
            if (_jackpotJonesGameManiaPromoRepository.PromoEnabled)
            {
                // The injector gets a single reel set, the static config's SpinedReels, wrapped in
                // a one-element array.
                var iconInjector = new PromotionsIconInjector(_game.Random, new[]
                    { GameEnvironment.GameConfig.StaticConfig.SpinedReels });
                iconInjector.Inject(23, 2, 1, new List<int>{2}, 5, new List<int>{23, 20});

            }
        }
    }

}
