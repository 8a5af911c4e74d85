/*
 * Walks through a fixed list of popups one at a time, as a manual way to see each of them. Every
 * step passes the shared overlay factory, a lambda that builds the popup with freshly created
 * placeholder state, and the view context to the service popup controller. Because each call is
 * awaited, a popup's task must complete before the next popup is created and shown.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Fte.ControllersOld.ArenaHub.FteState;
using BRITEVEX.Arena.Fte.ControllersOld.LobbyHub.FteState;
using BRITEVEX.Arena.Fte.ControllersOld.LobbyHub.ViewModels;
using BRITEVEX.Arena.Fte.ControllersOld.TheWheel.FteState;
using BRITEVEX.Arena.Fte.Services;
using BRITEVEX.Arena.Services;
using BRITEVEX.Arena.State;
using BRITEVEX.Arena.Views.ArenaHub.LiveHub;
using BRITEVEX.Arena.Views.ArenaHub.RealmPicker;
using BRITEVEX.Arena.Views.Battle.ResultBonuses;
using BRITEVEX.Arena.Views.Game.Dialogs;
using BRITEVEX.Arena.Views.Game.PowerDialogs;
using BRITEVEX.Arena.Views.LobbyHub;
using BRITEVEX.Arena.Views.LobbyHub.BoostRecharge;
using BRITEVEX.Arena.Views.LobbyHub.Dialogs.Dice;
using BRITEVEX.Arena.Views.LobbyHub.Dialogs.MainMenu;
using BRITEVEX.Arena.Views.LobbyHub.Dialogs.Rewarded;
using BRITEVEX.Arena.Views.LobbyHub.Dialogs.Wheel;
using BRITEVEX.Arena.Views.LobbyHub.Dialogs.Wheel.Pieces;
using BRITEVEX.Arena.Views.LobbyHub.GameRegistration;
using BRITEVEX.Arena.Views.LobbyHub.Home;
using BRITEVEX.Arena.Views.LobbyHub.RewardedOffer;
using BRITEVEX.Arena.Views.LobbyHub.YourProfile;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Controllers;
using BRITEVEX.Shared.Controllers.Abstract;
using BRITEVEX.Shared.Managers;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.ServicePopup;
using BRITEVEX.Shared.Services;
using BRITEVEX.Shared.ViewModels;

namespace BRITEVEX.Arena.Dev
{
#pragma warning disable 4014

	partial class AllPopupsTest
	{
        

		/// <summary>
		/// Shows all the popups one after one
		/// </summary>
		private async Task ShowAllPopups()
		{
			// The popup is handed over as a factory lambda rather than an instance, so its
			// constructor runs only when the controller invokes the lambda. Any exception from
			// building the popup or its state therefore surfaces through the awaited task and
			// stops the rest of the sequence.
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new FinishedTutorialPopup(), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new ProfileChooseAvatarPopup(new YourProfileViewModel(new ArenaProfileState())), this.viewContext);
			// Indexing AvailablePartners[0] on a new LobbyHubState assumes its constructor fills
			// the partner list with at least one entry. If the list is empty, the lambda throws
			// and no later popup is shown.
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new WheelPopup(new GameRegistrationState(new LobbyHubState().PartnerState.AvailablePartners[0]), Littlehorse.NaimingZhu), this.viewContext);
			// The next four calls show the same popup type once for each of the Daily, Recharge,
			// PartnerReward and DailyChallenge variants, in that order.
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new ReplayBonusPopup(ReplayBonusTypeEnum.Daily), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new ReplayBonusPopup(ReplayBonusTypeEnum.Recharge), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new ReplayBonusPopup(ReplayBonusTypeEnum.PartnerReward), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new ReplayBonusPopup(ReplayBonusTypeEnum.DailyChallenge), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new ReferralOfferPopup(), this.viewContext);
			// The view model wraps a new FteKingBabyState, so the popup shows that state's initial
			// values rather than live progress.
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new FteKingBabyPopup(new KingBabyViewModel(new FteKingBabyState())), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new ServerErrorAndRetryPopup(), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new ConnectionPopup(), this.viewContext);
			// The popup gets a literal 10 and a default-constructed ActiveBoost, so its content
			// reflects those values alone.
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new BoostPreBattlePopup(10, new ActiveBoost()), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new DiceOpeningPopup(), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new DiceTutorialPopup(), this.viewContext);
			// This call relies on the same first-partner lookup as the wheel popup, so an empty
			// partner list also breaks the sequence here.
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new DiceMBCTutorialPopup(new LobbyHubState().PartnerState.AvailablePartners[0]), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new PauseMenuPopup(), this.viewContext);

			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new SettingsPopup(), this.viewContext);
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new RmtOfferPopup(), this.viewContext);
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new HelpAndFeedbackPopup(), this.viewContext);
            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new HelpFAQPopup(), this.viewContext);

            await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new LaunchOfferPopup(), this.viewContext);
			// This is the last step, so the method's own task completes once this popup's task
			// does.
			await this.servicePopupController.CreateAndShowPopup(this._overlayFactory, () => new RealmPickerUpsellPopup(), this.viewContext);
		}
        
	}
}
