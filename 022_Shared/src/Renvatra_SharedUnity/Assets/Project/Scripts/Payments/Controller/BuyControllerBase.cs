/*
 * Provides base classes for purchase controllers. BuyControllerBase copies the popup, transaction
 * source and application state out of Parameters and keeps the injected payment, analytics,
 * loyalty and session services for derived controllers. It reports fast initialization and closes
 * its popup by dispatching a bubbling ClosePopupEvent. BuyItemsControllerBase<T> adds a
 * PaymentPage<T> and implements Started and Completed as analytics logging built from that page.
 * PaymentPage is not assigned in either class, so a derived controller has to set it before those
 * methods run.
 */
using BRITEVEX.Shared.Analytics;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Payments.Controller.Events;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.TotalRewardsSocial.Service;

namespace BRITEVEX.Shared.Payments.Controller
{
	public abstract class BuyControllerBase : ControllerWithResultBase
	{
		protected readonly PaymentPagePopup Popup;
		protected readonly ApplicationState AppLocation;
		protected readonly IOverlayFactory OverlayFactory;
		protected readonly PaymentSystem PaymentSystem;
		protected readonly RenvatraAnalytics Analytics;
		protected readonly PaymentPopups PaymentPopups;
		protected readonly GameSession GameSession;
		protected readonly LoyaltyService LoyaltyService;
		protected readonly TrsService TrsService;
		protected readonly PaymentFlow PaymentFlow;
		protected readonly BenefitsUICustomizer BenefitsUiCustomizer;

		/// <summary>
		/// Unlike the readonly services, this is a public mutable field, so callers can change the
		/// source after construction.
		/// </summary>
		public TransactionSourceType TransactionSourceType;

		protected BuyControllerBase(Parameters parameters, IOverlayFactory overlayFactory, PaymentSystem paymentSystem, RenvatraAnalytics analytics, PaymentPopups paymentPopups, GameSession gameSession, LoyaltyService loyaltyService, TrsService trsService, PaymentFlow paymentFlow, BenefitsUICustomizer benefitsUiCustomizer)
		{
			Popup = parameters.Popup;
			TransactionSourceType = parameters.TransactionSourceType;
			AppLocation = parameters.ApplicationState;
			OverlayFactory = overlayFactory;
			PaymentSystem = paymentSystem;
			this.Analytics = analytics;
			this.PaymentPopups = paymentPopups;
			GameSession = gameSession;
			LoyaltyService = loyaltyService;
			TrsService = trsService;
			PaymentFlow = paymentFlow;
			BenefitsUiCustomizer = benefitsUiCustomizer;
		}

		public override bool HasFastInitialization
		{
			get { return true; }
		}

		/// <summary>
		/// The event bubbles up from this controller, so an enclosing controller is expected to
		/// handle it and close the popup.
		/// </summary>
		protected void ClosePopup()
		{
			DispatchBubblingEvent(new ClosePopupEvent());
		}

		/// <summary>
		/// Derived classes decide what completion and start report; BuyItemsControllerBase&lt;T&gt;
		/// uses them for analytics only.
		/// </summary>
		public abstract void Completed();

		public abstract void Started();
	}

	public abstract class BuyItemsControllerBase<T> : BuyControllerBase
	{
		/// <summary>
		/// Left unassigned here; the logging lambdas read it when they are invoked, so it must be
		/// set by then.
		/// </summary>
		protected PaymentPage<T> PaymentPage;

		protected BuyItemsControllerBase(Parameters parameters, IOverlayFactory overlayFactory, PaymentSystem paymentSystem, RenvatraAnalytics analytics, PaymentPopups paymentPopups, GameSession gameSession, LoyaltyService loyaltyService, TrsService trsService, PaymentFlow paymentFlow, BenefitsUICustomizer benefitsUiCustomizer)
			: base(parameters, overlayFactory, paymentSystem, analytics, paymentPopups, gameSession, loyaltyService, trsService, paymentFlow, benefitsUiCustomizer)
		{
		}

		/// <summary>
		/// Completion is logged as a user-action-canceled event carrying the page's background and
		/// buy-button URLs.
		/// </summary>
		public override void Completed()
		{
			Analytics.LogEvent(() => new PaymentPageUserActionCanceledEvent(PaymentPage.GetBackgroundUrl(),
				PaymentPage.GetBuyButtonUrl(), 1));
		}

		public override void Started()
		{
			// The impression event also carries the page's pageId, which the canceled event does
			// not.
			Analytics.LogEvent(() => new PaymentPageImpressionSuccessEvent(PaymentPage.GetBackgroundUrl(), PaymentPage.GetBuyButtonUrl(), PaymentPage.pageId));
		}
	}
}
