/*
 * Gift promotion part of the bottom panel, built on BottomPanelPromotionControllerBase. Its
 * lifecycle hooks do nothing. Work starts when a PromotionsUpdatedEvent arrives and calls
 * ShowTooltips, which runs the gifts indication and then the once-per-session jumbo tooltip. The
 * tooltip choice reads PromoGifts from the BottomPanelPromotionsState, the MysteryGift feature
 * segments and the shared and seen flags in PromoSettings. Each promotion tooltip shown, except
 * the mystery-gift intro, logs an impression.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Analytics;
using BRITEVEX.Promotions.Model;
using SM.Segmentation.API;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Arena.Panels.TopPanelParts.Events;
using Core.Controllers.Infra.Events;
using System;
using BRITEVEX.Shared.Mobile;
using BRITEVEX.Promotions.Model.Gift;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    public partial class GiftPromotionController : BottomPanelPromotionControllerBase
    {
        private readonly PromoSettings _promoSettings;
        private readonly IFeatureProvider _featureProvider;

        public GiftPromotionController(RenvatraAnalytics analytics, GameSession gameSession, PromoSettings promoSettings, IFeatureProvider featureProvider)
            : base(analytics, gameSession)
        {
            _promoSettings = promoSettings;
            _featureProvider = featureProvider;
        }

        private IGiftPromotionView GiftPromotionView
        {
            get { return BottomPanelPromotionsView.GiftPromotionView; }
        }

        private IGiftPromotionTooltipsView GiftPromotionTooltipView
        {
            get { return BottomPanelPromotionsView.GiftPromotionTooltipView; }
        }

        /// <summary>
        /// Resolved from PropertyHolder on every access; GiftPromotionView and
        /// GiftPromotionTooltipView both go through it.
        /// </summary>
        private IBottomPanelGiftPromotionsView BottomPanelPromotionsView
        {
            get { return PropertyHolder.Get<IBottomPanelGiftPromotionsView>(); }
        }

        public override bool HasFastInitialization
        {
            get
            {
                // Установить свойство для ускорения поиска по иерархии
                return true;
            }
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Consumes PromotionsUpdatedEvent without passing it to the base, so the base
            // view-context handling sees only other events.
            if (e is PromotionsUpdatedEvent)
            {
                ShowTooltips();
                return false;
            }

            return base.HandleEvent(e);
        }

        public override void ShowTooltips()
        {
            ShowGiftsPromoIndication();
            ShowJumboPromoTooltip();
        }

        private void ShowJumboPromoTooltip()
        {
            // The session flag is set before anything is shown. Later calls in the same session,
            // such as on each promotions update, therefore do nothing, even when no tooltip ended
            // up being shown.
            if (!_promoSettings.HasSeenPromoGiftsInThisSession)
            {
                _promoSettings.HasSeenPromoGiftsInThisSession = true;

                // The bool argument is the promotion's already-shared flag; ShowJumboTooltip
                // receives its negation, and an impression is logged for the promotion.
                Action<GamePromotion, bool, string> promoEnabledAction = (GamePromotion promoType, bool isShareEnabled, string text) =>
                {
                    GiftPromotionTooltipView.ShowJumboTooltip(!isShareEnabled, text);
                    TrackUI(promoType, true);
                };

                // Becomes true once a mystery-gift intro or mystery-gift tooltip is shown, and
                // then suppresses the jumbo switch below.
                var canShowMistertyGiftViews = false;

                if (_featureProvider.IsSegmentIdEnabled(GameFeature.MysteryGift))
                {
                    // The intro needs HasSeenMysteryGiftIntroTooltip to be unset, the
                    // MysteryGiftGetIt segment to be on and PromoGifts to be CollectAll or None.
                    // For example, with PromoGifts CollectAll and the intro unseen, the intro is
                    // shown and the CollectAll jumbo tooltip is skipped for this session.
                    if (!_promoSettings.HasSeenMysteryGiftIntroTooltip && _featureProvider.IsSegmentIdEnabled(GameFeature.MysteryGiftGetIt))
                    {
                        if (PromotionsState.PromoGifts == GamePromotion.CollectAll || PromotionsState.PromoGifts == GamePromotion.None)
                        {
                            canShowMistertyGiftViews = true;
                            _promoSettings.HasSeenMysteryGiftIntroTooltip.Value = true;
                            GiftPromotionTooltipView.ShowMysteryGiftIntroTooltip();
                        }
                    }

                    // Runs independently of the intro check: a MysteryGift or MysteryGiftActivated
                    // promotion shows its tooltip with its MysteryGiftMultiplier data and shared
                    // flag, then logs an impression.
                    if (PromotionsState.PromoGifts == GamePromotion.MysteryGift || PromotionsState.PromoGifts == GamePromotion.MysteryGiftActivated)
                    {
                        canShowMistertyGiftViews = true;
                        var promoModel = _gameSession.Promotions.Get(PromotionsState.PromoGifts);
                        var promoData = promoModel.GetData<MysteryGiftMultiplier>();
                        GiftPromotionTooltipView.ShowMysteryGiftTooltip(promoData, _promoSettings.IsPromoMysteryGiftShared);
                        TrackUI(PromotionsState.PromoGifts, true);
                    }
                }

                if (!canShowMistertyGiftViews)
                {
                    // Each case pairs the promotion with its own shared flag and two resource
                    // strings joined by a CRLF line break; any other PromoGifts value shows
                    // nothing.
                    switch (PromotionsState.PromoGifts)
                    {
                        case GamePromotion.Gifts1000:
                            promoEnabledAction(GamePromotion.Gifts1000, _promoSettings.IsPromoJumboGiftsShared, $"{AppResources.Bottom_line_DoubledCoinGiftsFromFriends}\r\n{AppResources.Bottom_line_DoubledMysteryGift}");
                            break;
                        case GamePromotion.Coins20:
                            promoEnabledAction(GamePromotion.Coins20, _promoSettings.IsPromoJumboCoinsShared, $"{AppResources.Bottom_line_CoinGifts}\r\n{AppResources.Bottom_line_AreDoubled}");
                            break;
                        case GamePromotion.Gifts10:
                            promoEnabledAction(GamePromotion.Gifts10, _promoSettings.IsPromoJumboSpinsShared, $"{AppResources.Bottom_line_DoubleYourBets}\r\n{AppResources.Bottom_line_OnSpinsFromFriends}");
                            break;
                        case GamePromotion.CollectAll:
                            promoEnabledAction(GamePromotion.CollectAll, _promoSettings.IsPromoJumboCollectAllShared, $"{AppResources.Bottom_line_CollectAll}\r\n{AppResources.Bottom_line_OpenToAll}");
                            break;
                    }

                }
            }
        }
    }
}
