/*
 * Applies the rewards program's view to purchase popups, but only while the rewards service is
 * enabled. Maintenance counts if either the loyalty service or the rewards service reports it. The
 * personal offer popups and the after-break piggy bank view are left untouched during maintenance.
 * The machine unlock, replay bonus and before-break piggy bank popups are still customized and
 * receive the maintenance flag.
 */
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.TotalRewardsSocial.Service;

namespace BRITEVEX.Shared.TotalRewardsSocial {
	using BRITEVEX.Shared.PersonalOffers.View;
	using BRITEVEX.Shared.Payments.View;
	using BRITEVEX.Shared.PiggyBank.View;

	public class TrsUiCustomizer {
		private readonly TrsService _trsService;
		private readonly LoyaltyService _loyaltyService;

		public TrsUiCustomizer(TrsService trsService, LoyaltyService loyaltyService) {
			_trsService = trsService;
			_loyaltyService = loyaltyService;
		}

		private bool IsMaintenance {
			get { return _loyaltyService.IsMaintenance || _trsService.IsMaintenance; }
		}

		public void Customize(BuyPersonalOfferPopup popup, int srPoints) {
			if (_trsService.Enabled && !IsMaintenance) {
				popup.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, srPoints);
			}
		}

		public void Customize(BRITEVEX.Shared.PersonalOffersCommon.View.IBuyPersonalOfferPopup popup, long srPoints) {
			if (_trsService.Enabled && !IsMaintenance) {
				// The status is converted to the other LoyaltyStatus type through its integer
				// value, so both enums must keep matching numeric values.
				popup.ApplyTotalRewardsSocialView((BRITEVEX.Trs.API.Model.Loyalty.LoyaltyStatus)(int)_loyaltyService.SocialStatus, srPoints);
			}
		}

		public void Customize(BuyMachineUnlockPopup popup, int srPoints) {
			if (_trsService.Enabled) {
				popup.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, srPoints, IsMaintenance);
			}
		}

		public void Customize(BuyReplayBonusPopup popup, int srPoints) {
			if (_trsService.Enabled) {
				popup.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, srPoints, IsMaintenance);
			}
		}


		public void CustomizeBefore(BuyBreakPiggyBankPopup popup, int srPoints) {
			if (_trsService.Enabled) {
				popup.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, srPoints, IsMaintenance);
			}
		}

		public void CustomizeAfter(BuyBreakPiggyBankPopup popup) {
			if (_trsService.Enabled && !IsMaintenance) {
				popup.ApplyTotalRewardsSocialViewOnBreak();
			}
		}
	}
}
