/*
 * Shows the piggy bank promotion badge. UpdatePromotionsState selects one of the two piggy
 * promotions and stores its id in PromotionsState.PromoPiggy, and ShowPromoBadges reads that id to
 * pick the badge. The controller is enabled only after the piggy bank is unlocked and its new
 * badge has been shown.
 */
using System.Linq;
using BRITEVEX.Analytics;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Promotions.Contracts.View;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.PiggyBank.API.Service;
using System.Diagnostics.CodeAnalysis;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
    public class PiggyPromotionController : TopPanelUpdatablePromotionControllerBase
    {
        private readonly IGamerSettings _gamerSettings;
        private readonly IPiggyBankSettings _piggyBankSetting;

        public PiggyPromotionController(RenvatraAnalytics analytics, GameSession gameSession, IGamerSettings gamerSettings, IPiggyBankSettings piggyBankSettings) 
            : base(analytics, gameSession)
        {
            _gamerSettings = gamerSettings;
            _piggyBankSetting = piggyBankSettings;
        }

        private IPiggyPromotionView PiggyPromotionView => PropertyHolder.Get<IPiggyPromotionView>();

        [SuppressMessage("StyleCop.CSharp.ReadabilityRules", "SA1332:FieldNamesMustBeginWithLowerCaseLetter",
            Justification = "Outside project")]
        private static readonly GamePromotion[] PiggyPromos =
        {
#pragma warning disable RCS1001 // Add braces (when expression spans over multiple lines).
            GamePromotion.PiggyBoost,
            GamePromotion.PiggyHappyHour
#pragma warning restore RCS1001 // Add braces (when expression spans over multiple lines).
        };

        protected override void OnInitialize()
        {
            base.OnInitialize();

            UpdatePromotionsState();
        }

        protected override void UpdatePromotionsState()
        {
            // The id is 0 when neither piggy promotion is found enabled.
            var promotion = _gameSession.Promotions.GetLobbyFirstEnabled(PiggyPromos);

            PromotionsState.PromoPiggy = promotion?.Id ?? 0;
        }

        /// <summary>
        /// PiggyNewBadgeWasShown is cast to bool, so both conditions must hold.
        /// </summary>
        public override bool IsEnabled =>
            _piggyBankSetting.IsPiggyUnlocked && (bool)_gamerSettings.PiggyNewBadgeWasShown;


        /// <summary>
        /// Returns false and hides the badge when the stored promotion is not enabled or is not one
        /// of the two handled ids.
        /// </summary>
        public override bool ShowPromoBadges()
        {
            if (!_gameSession.Promotions.IsEnabled(PromotionsState.PromoPiggy))
            {
                ResetPromoIndication();
                return false;
            }

            switch (PromotionsState.PromoPiggy)
            {
                case GamePromotion.PiggyBoost:
                    PiggyPromotionView.ShowPiggyDayBadge();
                    return true;
                case GamePromotion.PiggyHappyHour:
                    // Happy Hour has two forms. "piggy_happy_day" shows the extra coins percentage
                    // and is checked first, and "piggy_happy_hour" shows the plain badge. With
                    // neither indicator nothing is drawn, yet true is still returned.
                    var promotion = _gameSession.Promotions.Get(GamePromotion.PiggyHappyHour);

                    if (promotion.PromotionIndicators.Contains("piggy_happy_day"))
                    {
                        var data = promotion.GetData<PiggyMoreCoinsData>();
                        PiggyPromotionView.UpdatePiggyBadgeMoreCoinsPercentage(data.coinsPercentage);
                    }
                    else if (promotion.PromotionIndicators.Contains("piggy_happy_hour"))
                    {
                        PiggyPromotionView.ShowPiggyHappyHourBadge();
                    }

                    return true;
                default:
                    ResetPromoIndication();
                    return false;
            }
        }

        public override void ShowPromoIndication()
        {
        }

        public override void ResetPromoIndication()
        {
            HidePromoIndication();
        }

        public override void HidePromoIndication()
        {
            PiggyPromotionView.HidePiggyBadge();
        }
    }
}
