/*
 * Controller contract holding one settable view for each promotion kind, including XP, level,
 * sale, piggy and level rush, with Start and Stop for its activity.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Promotions.Contracts.View;

namespace BRITEVEX.Machines.Bind
{
    public interface ITopPanelAllPromotionsController
    {
        ControllerBase GetControllerBase { get; }

        IPromotionsView PromotionsView { get; set; }

        IXpPromotionView XpPromotionView { get; set; }

        ISRPromotionView SRPromotionView { get; set; }

        ILevelPromotionView LevelPromotionView { get; set; }

        ISalePromotionView SalePromotionView { get; set; }

        IPiggyPromotionView PiggyPromotionView { get; set; }

        ILevelRushPromotionView LevelRushPromotionView { get; set; }

        void Stop();

        void Start();
    }
}
