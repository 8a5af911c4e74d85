/*
 * Shows the top-panel loyalty badge for whichever of the two loyalty promotions is enabled, and
 * records that promotion in the shared top-panel promotions state. The badge is set up on start
 * and again each time a personal offer completes. It takes no part in badge priority:
 * ShowPromoBadges always returns false, so it never hides the badges of controllers ranked after
 * it.
 */
using SYDENOR.Common.GameState;
using BRITEVEX.Analytics;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Repository;
using BRITEVEX.Promotions.Service;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
	public class SRPromotionController : TopPanelPromotionControllerBase
	{
		private BRITEVEX.Promotions.Contracts.View.ISRPromotionView SRPromotionView
		{
			get
			{
				return PropertyHolder.Get<BRITEVEX.Promotions.Contracts.View.ISRPromotionView>();
			}
		}

		private BRITEVEX.Promotions.Contracts.View.ISalePromotionView SalePromotionView
		{
			get
			{
				return PropertyHolder.Get<BRITEVEX.Promotions.Contracts.View.ISalePromotionView>();
			}
		}

		public SRPromotionController(GameSession gameSession, RenvatraAnalytics analytics)
			: base(analytics, gameSession)
		{
		}

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
			SetupLoyalty();
			SalePromotionView.PersonalOfferCompleted += SetupLoyalty;
		}

		protected override void OnStop()
		{
			SalePromotionView.PersonalOfferCompleted -= SetupLoyalty;
		}

		protected override void OnDispose()
		{
		}

		public override bool IsEnabled
		{
			get
			{
				// The all-promotions controller reads this in its constructor to decide whether to
				// keep this controller at all.
				return _gameSession.Promotions.GetFirstEnabled(GamePromotion.PromoLoyaltySR, GamePromotion.PromoBoostMeTrigger) != null;
			}
		}

		public override bool ShowPromoBadges()
		{
			// Returning false means this controller never makes later controllers in the priority
			// list reset their indication.
			return false;
		}

		public override void ShowPromoIndication()
		{
		}

		public override void ResetPromoIndication()
		{
		}

		public override void HidePromoIndication()
		{
			SRPromotionView.HideSRBadge();
		}

		private void SetupLoyalty()
		{
			PromotionModel promotionModel = _gameSession.Promotions.GetFirstEnabled(GamePromotion.PromoLoyaltySR, GamePromotion.PromoBoostMeTrigger);
			// The badge and the state are only set when SlotoClubModelRepository is empty.
			// Otherwise PromoLoyalty keeps its earlier value.
			if (promotionModel != null && _gameSession.SlotoClubModelRepository.IsEmpty)
			{
				// The sharing controller reads PromoLoyalty to decide which promotion its share
				// button shares.
				PromotionsState.PromoLoyalty = promotionModel.Id;
				switch (PromotionsState.PromoLoyalty)
				{
				case GamePromotion.PromoLoyaltySR:
					SRPromotionView.ShowStatusBoostBadge();
					break;
				case GamePromotion.PromoBoostMeTrigger:
					SRPromotionView.ShowDoubleSPBadge();
					break;
				}
			}
		}
	}
}
