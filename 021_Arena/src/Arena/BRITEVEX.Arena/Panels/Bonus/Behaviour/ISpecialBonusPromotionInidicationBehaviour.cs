/*
 * Takes the bonus and white wedges views, refreshes the Hr indication, and reports whether the Hr
 * power indication is shown.
 */
namespace BRITEVEX.Arena.Panels.Bonus.Behaviour
{
    using BRITEVEX.Arena.Panels.Promotion.Bottom;

    public interface ISpecialBonusPromotionInidicationBehaviour
    {
        bool IsIndicationHrPowerShown { get; }

        void SetBonusView(IBonusPromotionView bonusPromotionView, IWhiteWedgesPromotionView whiteWedgesPromotionView);

        void UpdateHrIndication();
    }
}
