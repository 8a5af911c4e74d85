/*
 * Chooses the single badge shown on the bonus views from the active promotions, in fixed priority:
 * turbo, double white wedges, multiply_special_bonus checked with "multiply_special_bonus", the
 * same promotion checked with the personal and vip names, and otherwise the HR power badge.
 * SetBonusView has to supply both views before UpdateHrIndication is called, since every branch
 * uses them.
 */
using Evtero.Scene.V3;
using SYDENOR.Common.Resource;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using BRITEVEX.Promotions.Repository;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Promotions.Model;


namespace BRITEVEX.Arena.Panels.Bonus.Behaviour
{
    public class SpecialBonusPromotionInidicationBehaviour : ISpecialBonusPromotionInidicationBehaviour
    {
        private readonly GameSession _gameSession;
        private readonly HrPowerSettings _hrPowerSettings;

        private IBonusPromotionView _bonusPromotionView;
        private IWhiteWedgesPromotionView _whiteWedgesPromotionView;

        public SpecialBonusPromotionInidicationBehaviour(GameSession gameSession, HrPowerSettings hrPowerSettings)
        {
            _gameSession = gameSession;
            _hrPowerSettings = hrPowerSettings;
        }

        /// <summary>
        /// Reset to false on each UpdateHrIndication and set true only when the fallback HR branch
        /// is reached, even if that branch ends up showing no badge.
        /// </summary>
        public bool IsIndicationHrPowerShown { get; protected set; }

        public void SetBonusView(IBonusPromotionView bonusPromotionView, IWhiteWedgesPromotionView whiteWedgesPromotionView)
        {
            _bonusPromotionView = bonusPromotionView;
            _whiteWedgesPromotionView = whiteWedgesPromotionView;
        }

        public void UpdateHrIndication()
        {
            IsIndicationHrPowerShown = false;

            if (_gameSession.Promotions.IsEnabled(GamePromotion.turbo)) //most important
            {
                _bonusPromotionView.ShowTurboBadge();
            }
            else if (_gameSession.Promotions.IsEnabled(GamePromotion.double_white_wedges_boost))
            {
                _whiteWedgesPromotionView.ShowDoubleWhiteWedgesBadge();
            }

            else if (_gameSession.Promotions.IsEnabled(GamePromotion.multiply_special_bonus, "multiply_special_bonus"))
            {
                _bonusPromotionView.ShowSpecialBonusBadge(_gameSession.Promotions.GetSpecialBonusPromotionMultiplier());
            }

            else if (_gameSession.Promotions.IsEnabled(GamePromotion.multiply_special_bonus, "personal_multiply_special_bonus", "vip_multiply_special_bonus"))
            {
                UpdateHrSpecialBonusIndicator();
            }

            else
            {
                ShowTwoHrPowerIndication();
            }
        }

        private void UpdateHrSpecialBonusIndicator()
        {
            // The personal or vip badge shows AdditionalPercents from the promotion's
            // MultiplierPromotionData.
            var promotion = _gameSession.Promotions.Get(GamePromotion.multiply_special_bonus);
            var data = promotion.GetData<MultiplierPromotionData>();

            _bonusPromotionView.ShowPersonalVipSpecialBonusBadge(data.AdditionalPercents);
        }

        private void ShowTwoHrPowerIndication()
        {
            IsIndicationHrPowerShown = true;

            // A recent payer gets the default HR badge. Otherwise the badge is shown with false
            // only when the improve setting is on, and with it off nothing is shown. A null
            // BonusModel counts as not a recent payer.
            if (_gameSession.BonusModel != null && _gameSession.BonusModel.RecentPayer)
            {
                _bonusPromotionView.ShowHrBadge();
            }
            else
            {
                if (_hrPowerSettings.IsImproveEnabled)
                {
                    _bonusPromotionView.ShowHrBadge(false);
                }
            }
        }
    }
}
