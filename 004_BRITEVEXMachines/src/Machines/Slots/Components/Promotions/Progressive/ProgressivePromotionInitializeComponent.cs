/*
 * When the progressive promotion is enabled, puts its icon from the repository into the static and
 * regular-spin reel strips at initialization, using the reel scene's random source.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
    using Games.Common;

    internal class ProgressivePromotionInitializeComponent : PromotionsInitializeComponent
    {
        private readonly ProgressivePromotionRepository _repository;

        public ProgressivePromotionInitializeComponent(PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<ProgressivePromotionRepository>();
        }

        // ################################################################################################
        //       
        //                                      INIT
        //       
        // ################################################################################################

        protected override void OnInitialize()
        {
            if (_repository.PromoEnabled)
            {
                var injector = new PromotionsIconInjector(
                    Scenes.ReelScene.Game.Random,
                    GameEnvironment.GameConfig.StaticConfig.SpinedReels,
                    GameEnvironment.GameConfig.RegularSpinConfig.SpinedReels);
                // The injected icon is the repository's icon id; a disabled promotion leaves the
                // reel strips unchanged.
                injector.Inject(_repository.IconId, 1, 1);
            }
        }
    }
}
