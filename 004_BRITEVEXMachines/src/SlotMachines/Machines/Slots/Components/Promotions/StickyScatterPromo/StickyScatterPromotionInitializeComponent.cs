/*
 * Sets up the sticky scatter promotion when both of its icons exist. It swaps the sticked wild in
 * the initial reels for the icon at id plus 2. It injects the special scatter at id plus 2 into
 * the static, free, regular and gift strips with quantity 2 and the row count as length, on the
 * reels in ReelsToInjectIds. It then adds the promo ids to the scatter and wild groups. InitData
 * supplies ReelsToInjectIds from feature data.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.StickyScatter
{
    using System.Collections.Generic;
    using System.Linq;

    using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;

    using Games.Common;

    using SlotEngine;

    internal class StickyScatterPromotionInitializeComponent : PromotionsInitializeComponent, IFeatureCore
    {
        /// <summary>
        /// Null unless InitData found the key; passed unchanged to the injector.
        /// </summary>
        public List<int> ReelsToInjectIds;
        private readonly StickyScatterPromoRepository _repository;

        public StickyScatterPromotionInitializeComponent(PromotionsRepositoryComponent repositoryComponent)
        {
            _repository = repositoryComponent.GetRepository<StickyScatterPromoRepository>();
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
                // Example: a sticked wild id of 10 becomes 12 in the initial reels.
                ReelsProbe.ReplaceIconWithOtherIcon(StartGameResponse.InitialReels, _repository.PromotionStickedWildIconId, _repository.PromotionStickedWildIconId + 2);

                InjectIcon(_repository.PromotionSpecialScatterIconId + 2, 2, Params.SlotRows);

                AddPromoIconsToSpecialIconGroups();
            }
        }

        // ################################################################################################
        //       
        //                                      INJECT
        //       
        // ################################################################################################

        private void InjectIcon(int icon, int quantity, int length)
        {
            var injector = new PromotionsIconInjector(
                Scenes.ReelScene.Game.Random,
                GameEnvironment.GameConfig.StaticConfig.SpinedReels,
                GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels,
                GameEnvironment.GameConfig.RegularSpinConfig.SpinedReels,
                GameEnvironment.GameConfig.GiftSpinConfig.SpinedReels);
            injector.Inject(icon, quantity, length, ReelsToInjectIds);
        }

        // ################################################################################################
        //       
        //                                      ADD PROMO TO SPECIAL ICON GROUPS
        //       
        // ################################################################################################

        private void AddPromoIconsToSpecialIconGroups()
        {
            // The scatter group gets the base special scatter id, while the wild group gets both
            // the base wild id and the wild id plus 2.
            Params.ScatterIcons.Add(_repository.PromotionSpecialScatterIconId);
            Params.WildIcons.Add(_repository.PromotionStickedWildIconId);
            Params.WildIcons.Add(_repository.PromotionStickedWildIconId + 2);
        }

        // ################################################################################################
        //       
        //                                      IFeatureCore
        //       
        // ################################################################################################

        public void InitData(Dictionary<string, object> data)
        {
            // Data with one entry or fewer is skipped, even if that entry is ReelsToInjectIds.
            if (data == null || data.Count <= 1)
            {
                return;
            }

            if (data.ContainsKey("ReelsToInjectIds"))
            {
                // Replaces any earlier list with the value converted to ints.
                ReelsToInjectIds = data["ReelsToInjectIds"].GetIntArr().ToList();
            }
        }
    }
}
