/*
 * Provides the shared base for top-panel promotion controllers. It defines the badge contract the
 * all-promotions controller calls (claim the badge, show, reset or hide the indication, and an
 * enabled check) and gives derived classes analytics, the game session and property-holder access
 * to the shared panel state. It also binds each controller to its view: when a view-context
 * property arrives, the context and its canvas are applied.
 */
using System;
using Core.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using BRITEVEX.Analytics;
using ArenaNavigationSource = BRITEVEX.Arena.Arena.Arena.ArenaNavigationSource;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Common.Model;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
	public abstract class TopPanelPromotionControllerBase : ControllerBase
	{
		protected readonly RenvatraAnalytics _analytics;
		protected readonly GameSession _gameSession;

		protected TopPanelPromotionControllerBase(RenvatraAnalytics analytics, GameSession gameSession)
		{
			_analytics = analytics;
			_gameSession = gameSession;
		}

		/// <summary>
		/// Returns true to claim the badge slot. The all-promotions controller then resets the
		/// indication of the controllers ranked after this one.
		/// </summary>
		public abstract bool ShowPromoBadges();

		public abstract void ShowPromoIndication();

		public abstract void ResetPromoIndication();

		public abstract void HidePromoIndication();

		/// <summary>
		/// Read once, when the all-promotions controller is built, to decide whether this
		/// controller is kept.
		/// </summary>
		public abstract bool IsEnabled { get; }

		protected void TrackUi(GamePromotion promoType)
		{
			// Logs an impression event for the promotion dialog, using the first item of the
			// analytics mapping and the "transaction" funnel.
			_analytics.LogEvent(_analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogImpressionEvent(promoType.ToAnalitycs().Item1)).ApplyFunnel("transaction").Build());
		}

		protected ApplicationState PanelApplicationState
		{
			get
			{
				return PropertyHolder.Get<ApplicationState>();
			}
		}

		protected ArenaNavigationSource NavigatedFrom
		{
			get
			{
				return PropertyHolder.Get<ArenaNavigationSource>();
			}
		}

		protected TopPanelPromotionsState PromotionsState
		{
			get
			{
				return PropertyHolder.Get<TopPanelPromotionsState>();
			}
		}

		public override bool HasFastInitialization
		{
			get
			{
				return true;
			}
		}

		protected override bool HandleEvent(IEvent e)
		{
			base.HandleEvent(e);
			var propertyDispatchEvent = e as PropertyDispatchEvent;
			// Reacts only to a property dispatch whose key is IViewContext. The context is read
			// back from the property holder and applied along with its view as canvas.
			if (propertyDispatchEvent != null && typeof(IViewContext).Equals(propertyDispatchEvent.Key))
			{
				var viewContext = PropertyHolder.Get<IViewContext>();
				SetViewContext(viewContext);
				SetCanvas(viewContext.View);
			}
			// Returns false whatever the base handler returned.
			return false;
		}
	}
}
