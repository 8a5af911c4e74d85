/*
 * At initialization of an enabled stacked scatter promotion, shows the promo indicator. It then
 * stretches the first scatter icon across the static, free, regular and gift reel strip sets,
 * passing the row count and 2. Finally it rebuilds the start response's reels from the static
 * strips.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.StackedScatter
{
    using Games.Common;

    using Evtero.Ext;

    using ReelsEngine;

    internal class StackedScatterPromoInitializeComponent : PromotionsInitializeComponent
    {
        private const string PromotionIndicatorName = "scatter_promo_indicator";

        private readonly StackedScatterPromoRepository _repository;

        public StackedScatterPromoInitializeComponent(PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<StackedScatterPromoRepository>();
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
                var indicator = Scenes.ReelScene.FindById<Evtero.Scene.V3.ControlNode>(PromotionIndicatorName);
                // A missing indicator node is skipped, and the rest still runs.
                indicator?.PostStateMachineEvent("show");

                PromotionsIconInjector injector = new PromotionsIconInjector(
                    Scenes.ReelScene.Game.Random,
                    GameEnvironment.GameConfig.StaticConfig.SpinedReels,
                    GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels,
                    GameEnvironment.GameConfig.RegularSpinConfig.SpinedReels,
                    GameEnvironment.GameConfig.GiftSpinConfig.SpinedReels);

                // Only the first entry of ScatterIcons is stretched.
                injector.Stretch(
                    Params.ScatterIcons[0],
                    Params.SlotRows,
                    2);

                int[][] StaticReels = GameEnvironment.GameConfig.StaticConfig.SpinedReels;
                // Without static strips the start response keeps its reels; otherwise they are
                // regenerated from the static strips after stretching, using the game's random
                // source.
                if (StaticReels != null)
                {
                    StartGameResponse.SpinedReels = ReelsProbe.ToLineReel(ReelsProbe.PrepareSpinedReels(Params, StaticReels, GameEnvironment.RootScene.Game.Random, true));
                }
            }
        }
    }
}
