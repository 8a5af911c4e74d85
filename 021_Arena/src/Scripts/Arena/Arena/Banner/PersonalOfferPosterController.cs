/*
 * Drives a personal-offer banner view. WithData builds the benefit box from the payment page's
 * first card and pushes the page into the view. The controller also keeps the view's timer text in
 * step with a time ticker. It subscribes to the ticker in OnInitialize and unsubscribes in
 * OnDispose, and OnStart writes the ticker's current value so the text is right before the next
 * Updated event.
 */
using System;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.View.Benefits;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Arena.Arena.Banner.View;
using BRITEVEX.PersonalOffers.API;
using BRITEVEX.Shared.InApp.Views.ArenaBanner;

namespace BRITEVEX.Arena.Arena.Banner
{
	public class PersonalOfferPosterController : ControllerBase 
	{
		private readonly IPersonalOfferBannerView _view;
		private readonly IPaymentPageTemplateBenefitsPanelViewFactory _benefitsPanelFactory;
		private readonly IPersonalOfferTimeTicker _personalOfferTimeTicker;
		/// <summary>
		/// Assigned only by WithData, so it stays null until then and OnDispose null-checks it.
		/// </summary>
		private PersonalOfferPosterBenefitBox _benefitBox;

		public PersonalOfferPosterController(PersonalOfferBannerView view, IPaymentPageTemplateBenefitsPanelViewFactory benefitsPanelFactory, IPersonalOfferTimeTicker personalOfferTimeTicker)
		{
			_view = view;
			_benefitsPanelFactory = benefitsPanelFactory;
			_personalOfferTimeTicker = personalOfferTimeTicker;
		}

		public override bool HasFastInitialization => true;

		protected override void OnInitialize()
		{
			_personalOfferTimeTicker.Updated += OnTimeUpdated;
		}

		protected override void OnStart()
		{
			_view.SetTimerText(_personalOfferTimeTicker.CurrentTimeSpan);
		}

		protected override void OnStop()
		{
		}

		protected override void OnDispose()
		{
			_benefitBox?.Dispose();
			_personalOfferTimeTicker.Updated -= OnTimeUpdated;
		}

		/// <summary>
		/// Returns this so it can be chained after construction; only the first payment card's
		/// benefits reach the benefit box.
		/// </summary>
		public PersonalOfferPosterController WithData(PaymentPageTemplateModel paymentPage)
		{
			var paymentPageCardModel = paymentPage.FirstPaymentCard;
			_benefitBox = new PersonalOfferPosterBenefitBox(_view, paymentPageCardModel, _benefitsPanelFactory);
			_view.SetData(paymentPage);
			return this;
		}

		private void OnTimeUpdated(TimeSpan timeSpan)
		{
			_view.SetTimerText(timeSpan);
		}

	}
}
