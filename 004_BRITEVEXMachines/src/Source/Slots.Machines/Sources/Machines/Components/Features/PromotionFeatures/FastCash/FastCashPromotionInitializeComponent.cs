/*
 * Prepares the reels for the fast-cash promotion when it is enabled. It first replaces promo icons
 * on the initial reels with low icons. It then injects the first promo icon into the configured
 * spin reel sets and registers all promo icons as wilds. When static spinning reels exist, it
 * rebuilds the start response's spinning reels from them. The injection runs before that rebuild.
 */
using System.Linq;
using BRITEVEX.Machines.Slots.Components.Promotions;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.FastCash
{
    internal class FastCashPromotionInitializeComponent : PromotionsInitializeComponent
    {
        private const int IconsPerSpinnedReel = 2;

        private readonly FastCashPromotionRepository _repository;


        public FastCashPromotionInitializeComponent(
            PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<FastCashPromotionRepository>();
        }

        protected override void OnInitialize()
        {
            if (_repository.PromoEnabled)
            {
                FixInitialReels();
                // The injector receives the static, free, regular and gift spin reel sets and is
                // asked for IconsPerSpinnedReel copies of the icon, with the slot row count as the
                // length.
                InjectIcon(_repository.PromoIcons[0], IconsPerSpinnedReel, Params.SlotRows);
                Params.WildIcons.AddRange(_repository.PromoIcons);

                var spinedReels = GameEnvironment.GameConfig.StaticConfig.SpinedReels;
                if (spinedReels != null)
                {
                    StartGameResponse.SpinedReels = ReelsProbe.PrepareSpinedReels(
                        Params,
                        spinedReels,
                        GameEnvironment.RootScene.Game.Random).ToLineReel();
                }
            }
        }

        private void InjectIcon(int icon, int quantity, int length)
        {
            var injector = new PromotionsIconInjector(
                Scenes.ReelScene.Game.Random,
                new[]
                {
                     GameEnvironment.GameConfig.StaticConfig.SpinedReels,
                     GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels,
                     GameEnvironment.GameConfig.RegularSpinConfig.SpinedReels,
                     GameEnvironment.GameConfig.GiftSpinConfig.SpinedReels
                });

            injector.Inject(icon, quantity, length);
        }

        private void FixInitialReels()
        {
            var lowIcons = StartGameResponse.PayTable.GetLowIcons();
            var initialReels = StartGameResponse.InitialReels;

            // The outer loop does nothing when the paytable has no low icons, so promo icons then
            // stay on the initial reels.
            for (int i = 0; lowIcons.Count > 0 && i < initialReels.Count; ++i)
            {
                for (int j = 0; j < initialReels[i].Count; ++j)
                {
                    if (_repository.PromoIcons.Contains(initialReels[i][j]))
                    {
                        // Cycles through low icons by reel plus row. For example, with 3 low
                        // icons, reel 1 row 1 gets the low icon at position 2.
                        initialReels[i][j] = lowIcons[(i + j) % lowIcons.Count].id;
                    }
                }
            }
        }
    }
}
