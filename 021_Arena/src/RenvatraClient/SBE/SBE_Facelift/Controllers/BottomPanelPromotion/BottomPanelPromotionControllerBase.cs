/*
 * Abstract base for the bottom-panel promotion controllers such as GiftPromotionController. It
 * keeps the analytics and game session for subclasses and reads the navigation source and the
 * BottomPanelPromotionsState by type from PropertyHolder. When an IViewContext is dispatched, it
 * adopts that context as both its view context and its canvas. It also logs impression or share
 * analytics events, and every subclass must implement ShowTooltips.
 */
using Core.Controllers.Infra.Events;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Analytics;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Common.Model;
using System;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Promotion.Bottom
{
    /// <summary>
    /// Контроллер одного из попапов на экране слота
    /// </summary>
    public abstract class BottomPanelPromotionControllerBase: ControllerBase
    {
        protected readonly RenvatraAnalytics _analytics;
        protected readonly GameSession _gameSession;

        public abstract void ShowTooltips();

        protected BottomPanelPromotionControllerBase(
            RenvatraAnalytics analytics,
            GameSession gameSession)
        {
            _analytics = analytics;
            _gameSession = gameSession;
        }

        protected ArenaNavigationSource NavigatedFrom
        {
            get { return PropertyHolder.Get<ArenaNavigationSource>(); }
        }

        protected BottomPanelPromotionsState PromotionsState
        {
            get
            {
                return PropertyHolder.Get<BottomPanelPromotionsState>();
            }
        }

        public override bool HasFastInitialization
        {
            get
            {
                // Установить свойство для ускорения поиска по иерархии
                return true;
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The base handler runs first and its result is discarded; this override returns false
            // in every case, so no event is reported as consumed here.
            base.HandleEvent(e);

            var propertyDispatchEvent = e as Core.Controllers.Infra.PropertyDispatchEvent;

            if (propertyDispatchEvent != null)
            {
                // Only a dispatch whose key is the IViewContext type matters; the context is then
                // read back from PropertyHolder and its View becomes the canvas, keeping
                // SetViewContext and SetCanvas in step.
                if (typeof(IViewContext).Equals(propertyDispatchEvent.Key))
                {
                    var viewContext = PropertyHolder.Get<IViewContext>();
                    SetViewContext(viewContext);
                    SetCanvas(viewContext.View);
                }
            }

            return false;
        }

        /// <summary>
        /// With isImpression true it logs an impression event, and with false (the default) a share
        /// event; both use the first item of the promotion's ToAnalitycs tuple and the transaction
        /// funnel.
        /// </summary>
        protected void TrackUI(GamePromotion promoType, bool isImpression = false)
        {
            if (isImpression)
            {
                _analytics.LogEvent(
                    _analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogImpressionEvent(promoType.ToAnalitycs().Item1))
                        .ApplyFunnel("transaction")
                        .Build());
            }
            else
            {
                var promoAnalytics = promoType.ToAnalitycs();
                _analytics.LogEvent(_analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogShareEvent(promoAnalytics.Item1))
                                            .ApplyFunnel("transaction")
                                            .Build());
            }
            
        }
    }
}
