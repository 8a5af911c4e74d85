/*
 * Splits one payment card's benefits into a visible key part and an expandable extra part, and
 * toggles the banner between expanded and shrunk when the expand arrow is tapped. The constructor
 * takes its containers and its expand and shrink actions from the banner view. It then gets a
 * panel view over the extras container, passing itself as the benefits view, and hands that panel
 * both benefit lists. Every touch on the arrow is also forwarded to the first table inside the
 * extras container.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Events;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using PaymentPageTemplate.API.Model;
using PaymentPageTemplate.API.Model.Benefits;
using PaymentPageTemplate.API.View.Benefits;
using BRITEVEX.Shared.InApp.Views.ArenaBanner;

namespace BRITEVEX.Arena.Arena.Banner.View
{
	public class PersonalOfferPosterBenefitBox : IPaymentPageTemplateBenefitsView
	{
		/// <summary>
		/// Example: items [A,B,C] and popular items [P] give key [A] and extra [B,C,P].
		/// </summary>
		private const int MaxVisibleKeyBenefits = 1;

		private readonly Action _expandAction;
		private readonly Action _shrinkAction;
		private readonly IPaymentPageTemplateBenefitsPanelView _benefitsPanelView;

		private readonly RasterizerNode _keyBenefitsContainer;
		private readonly ButtonNode _expandButton;

		/// <summary>
		/// Starts false, so the first tap calls the expand action.
		/// </summary>
		private bool _isExpanded;

		public PersonalOfferPosterBenefitBox(IPersonalOfferBannerView personalOfferBannerView, PaymentPageTemplateCardModel cardModel, IPaymentPageTemplateBenefitsPanelViewFactory benefitsPanelFactory)
		{
			_expandAction = personalOfferBannerView.Body_ExpandBenefits;
			_shrinkAction = personalOfferBannerView.Body_ShrinkBenefits;
			_keyBenefitsContainer = personalOfferBannerView.KeyBenefitsContainer;
			_expandButton = personalOfferBannerView.BtnExpandArrow;
			var extraBenefitsContainer = personalOfferBannerView.ExtraBenefitsContainer;
			_benefitsPanelView = benefitsPanelFactory.Get(extraBenefitsContainer, this, PaymentPageFaceliftKind.Base);

			_expandButton.TouchEvent += (w, e) =>
			{
				// Only taps flip the expanded state; other event types still fall through to the
				// forwarding below.
				e.FilterEvent<TapEvent>(OnBenefitsAreaClicked);
				if (e is TapEvent || e is LongTouchEvent || e is TouchEvent)
				{
					e.Capture(w);
				}

				// First() throws if the extras container holds no TableNode.
				extraBenefitsContainer.FindByType<TableNode>().First().DispatchEvent(e);
			};

			var items = cardModel.GetBenefitsByItemType(PaymentPageTemplateBenefitType.Item);
			var popularItems = cardModel.GetBenefitsByItemType(PaymentPageTemplateBenefitType.PopularItem);
			var keyBenefits = items.Take(MaxVisibleKeyBenefits).ToArray();
			var extraBenefits = items.Skip(MaxVisibleKeyBenefits).Concat(popularItems).ToArray();

			// An empty array is passed as the third list, so no benefits go there.
			_benefitsPanelView.SetBenefits(keyBenefits, extraBenefits, Array.Empty<PaymentPageTemplateBenefitModel>(), PaymentPageTemplateBenefitViewType.PersonalOffer);
		}

		private void OnBenefitsAreaClicked()
		{
			if (_isExpanded)
			{
				_shrinkAction();
			}
			else
			{
				_expandAction();
			}

			_isExpanded = !_isExpanded;
		}

		public void Dispose()
		{
            _benefitsPanelView?.Dispose(); 
		}

		public ContainerNode KeyBenefitsContainer => _keyBenefitsContainer;
		
		public Size GetShowButtonSize => _expandButton.BoundingRect.Size;

		/// <summary>
		/// Intentionally empty; this view does nothing with a buy-button benefit.
		/// </summary>
		public void SetBuyButtonBenefitType(SYDENOR.Common.Model.SkuId benefitSkuId) { }


	}
}
