/*
 * Runs the level-up sequence: it builds and shows a level-up popup, may ask for the friends
 * permission, and may then show a social intro popup. Execute starts CreateSocialIntroPopup
 * without awaiting it, and only awaits it after the level-up modal and the permission step have
 * finished. CreateLevelUpPopup chooses between the golden, standard and generic popup from the
 * Level Blast booster and the DoubleBoom and LevelBlast promotions. ShowSocialIntroPopup keeps the
 * intro popup's view in step with loyalty status changes while the popup is open, then routes the
 * player onward.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Friends;
using BRITEVEX.Shared.Friends.UI;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using BRITEVEX.Shared.TotalRewardsSocial.UI;

namespace BRITEVEX.Shared.LevelUp
{
	public partial class ShowLevelUpPopupCommand : CommandBase
	{
		private readonly ISocialNetwork _socialNetwork;

		private readonly GamerSettings _gamerSettings;

		private readonly UIFactory _uiFactory;

		private readonly IOverlayFactory _overlayFactory;

		private readonly ControllerFactory _controllerFactory;

		private readonly GameSession _gameSession;

		private readonly LoyaltyService _loyaltyService;

		private readonly TrsService _trsService;

		private readonly ICommandFactory _commandFactory;

		private readonly BalanceUpdater _balanceUpdater;

		private readonly BoostersService _boostersService;

		/// <summary>
		/// Levels at which the friends permission request runs, but only from the second launch
		/// onward and only under social network login.
		/// </summary>
		private static readonly int[] RequestFriendPermissionTriggerLevels = new int[] { 10, 20, 50, 100, 125, 150, 175, 200 };

		public ShowLevelUpPopupCommand(ISocialNetwork socialNetwork, GamerSettings gamerSettings, UIFactory uiFactory, IOverlayFactory overlayFactory, ControllerFactory controllerFactory, GameSession gameSession, LoyaltyService loyaltyService, TrsService trsService, ICommandFactory commandFactory, BalanceUpdater balanceUpdater, BoostersService boostersService)
		{
			_socialNetwork = socialNetwork;
			_gamerSettings = gamerSettings;
			_uiFactory = uiFactory;
			_overlayFactory = overlayFactory;
			_controllerFactory = controllerFactory;
			_gameSession = gameSession;
			_loyaltyService = loyaltyService;
			_trsService = trsService;
			_commandFactory = commandFactory;
			_balanceUpdater = balanceUpdater;
			_boostersService = boostersService;
		}

		public async Task Execute(ControllerBase controller, LevelUpPopupInfo info, Action<int> updateUserInfo)
		{
			// Started before the level-up popup so that its package request can run while the
			// level-up popup is built and shown. It is awaited further down and gives null unless
			// the player is at level 4 with TRS available.
			Task<SocialIntroPopup> popupTask = CreateSocialIntroPopup(controller, info);
			LevelUpPopupBase popup = await CreateLevelUpPopup(controller, info);
			IShowingBehaviour showingBehaviour = new SYDENOR.Common.UI.ViewContext.DefaultShowingBeahaviour();
			// Only LevelUpPopup and GoldenLevelUpPopup get NullShowingBeahaviour;
			// GenericLevelUpPopup keeps the default behaviour.
			if (popup is LevelUpPopup || popup is GoldenLevelUpPopup)
			{
				showingBehaviour = new SYDENOR.Common.UI.ViewContext.NullShowingBeahaviour();
			}
			if (popup != null)
			{
				popup.WithData(info);
				popup.RunUpdateBalance = delegate
				{
					// The type checks run in order: GenericLevelUpPopup passes 500, LevelUpPopup
					// passes 1500, and any other type (from CreateLevelUpPopup, the golden popup)
					// passes 1980.
					updateUserInfo((popup is GenericLevelUpPopup) ? 500 : ((popup is LevelUpPopup) ? 1500 : 1980));
				};
				// This is the same TRS gate that CreateSocialIntroPopup checks, minus the level
				// condition.
				if (_trsService.Enabled && !_loyaltyService.IsMaintenance && !_trsService.IsMaintenance)
				{
					popup.ApplyTotalRewardsSocialView();
				}
				// Disposes the popup once the modal ends, including when ShowModal throws or is
				// stopped.
				using (popup)
				{
					OperationResult<LevelUpResult> operationResult = await controller.ViewContext.ShowModal(popup, controller.StopToken, showingBehaviour);
					// The share event is raised only for a completed CloseAndShare result;
					// cancelled or other results share nothing.
					if (operationResult.IsCompleted && operationResult.Result == LevelUpResult.CloseAndShare)
					{
						controller.DispatchBubblingEvent(new GiftSharingEvent(new LevelUpSharing(info.Level, info.CoinsGift)));
					}
				}
			}
			// IndexOf returns -1 when the level is not in the list. For example, level 50 on a
			// second launch with social login triggers the request, but level 51 does not.
			if (_gamerSettings.LaunchCount > 1 && Array.IndexOf(RequestFriendPermissionTriggerLevels, info.Level) != -1 && _gameSession.LoginMode == LoginMode.SocialNetwork)
			{
				await RequestFriendPermission(controller);
			}
			SocialIntroPopup socialIntroPopup = await popupTask;
			if (socialIntroPopup == null)
			{
				return;
			}
			using (socialIntroPopup)
			{
				await ShowSocialIntroPopup(controller, socialIntroPopup);
			}
		}

		private async Task RequestFriendPermission(ControllerBase controller)
		{
			// The permission flow is skipped entirely when the permission is already held.
			if (await _socialNetwork.HasPermission(SocialNetworkPermission.user_friends))
			{
				return;
			}
			// The delegates let the generic controller attach and detach its own handler on the
			// popup's OnNextClick event.
			OperationResult<AquireFrindPermissionResult> permissionResult = await controller.CreateAndAddController<AquireFriendPermissionController<BragToFriendsPopup, Unit>, AquireFrindPermissionResult>(_controllerFactory, _overlayFactory, delegate(AquireFriendPermissionController<BragToFriendsPopup, Unit> c)
			{
				c.Subscribe = delegate(BragToFriendsPopup p, Action e)
				{
					p.OnNextClick += e;
				};
				c.Unsubscribe = delegate(BragToFriendsPopup p, Action e)
				{
					p.OnNextClick -= e;
				};
				c.Source = "level up";
			});
			// The friends popup opens only on an explicit Accept from a completed result.
			if (permissionResult.IsCompleted && permissionResult.Result == AquireFrindPermissionResult.Accept)
			{
				await controller.CreateAndAddController<BRITEVEX.Arena.Arena.FriendsAndGifts.Friends.FriendsPopupController, Unit>(_controllerFactory, _overlayFactory);
			}
		}

		private async Task<LevelUpPopupBase> CreateLevelUpPopup(ControllerBase controller, LevelUpPopupInfo info)
		{
			// Without a match, the multiplier stays 0 and the label stays empty; both are used
			// only by the golden popup.
			double boostMultiplier = 0.0;
			string boostLabel = string.Empty;
			bool showGoldenPopup = false;
			LevelBlastBooster booster = _boostersService.Boosters.Get<LevelBlastBooster>();
			// An active booster whose LastDigit matches the level's last digit takes precedence,
			// and the promotion multipliers stack on top of it. Example: LastDigit 3 with
			// multiplier 2, level 23, DoubleBoom odd with multiplier 1, and LevelBlast level 13
			// with multiplier 0.5 give 2 + 1 + 0.5 = 3.5.
			if (_boostersService.IsLevelBlastActive && booster != null && info.Level % 10 == booster.LastDigit)
			{
				showGoldenPopup = true;
				boostLabel = AppResources.Booster_LevelBlastFullName;
				boostMultiplier = booster.Multiplier;
				if (_gameSession.Promotions.IsEnabled(GamePromotion.DoubleBoom))
				{
					DoubleBoomData doubleBoom = _gameSession.Promotions.Get(GamePromotion.DoubleBoom).GetData<DoubleBoomData>();
					if (info.Level % 2 == (doubleBoom.isEven ? 0 : 1))
					{
						boostMultiplier += doubleBoom.multiplier;
					}
				}
				if (_gameSession.Promotions.IsEnabled(GamePromotion.LevelBlast))
				{
					LevelBlastData levelBlast = _gameSession.Promotions.Get(GamePromotion.LevelBlast).GetData<LevelBlastData>();
					// The level already ends in LastDigit here, so this amounts to comparing the
					// promotion's last digit with the level's.
					if (booster.LastDigit == levelBlast.level % 10)
					{
						boostMultiplier += levelBlast.multiplier;
					}
				}
			}
			else if (_gameSession.Promotions.IsEnabled(GamePromotion.DoubleBoom))
			{
				// DoubleBoom applies to even levels when isEven is set and to odd levels
				// otherwise. It is checked before the LevelBlast promotion, so it wins when both
				// are enabled and match.
				DoubleBoomData doubleBoom = _gameSession.Promotions.Get(GamePromotion.DoubleBoom).GetData<DoubleBoomData>();
				if (info.Level % 2 == (doubleBoom.isEven ? 0 : 1))
				{
					showGoldenPopup = true;
					boostLabel = doubleBoom.label;
					boostMultiplier = doubleBoom.multiplier;
				}
			}
			else if (_gameSession.Promotions.IsEnabled(GamePromotion.LevelBlast))
			{
				LevelBlastData levelBlast = _gameSession.Promotions.Get(GamePromotion.LevelBlast).GetData<LevelBlastData>();
				if (info.Level % 10 == levelBlast.level % 10)
				{
					showGoldenPopup = true;
					boostLabel = levelBlast.label;
					boostMultiplier = levelBlast.multiplier;
				}
			}
			if (showGoldenPopup)
			{
				// If the golden package request returns false, the code does not try LevelUpPopup
				// and goes straight to the generic popup.
				if (await _commandFactory.Get<RequestPackageCommand>().For<GoldenLevelUpPopup>().Execute(controller.StopToken, controller.ViewContext))
				{
					return _uiFactory.CreateAndInitialize<GoldenLevelUpPopup>().WithData(boostMultiplier, boostLabel);
				}
			}
			else if (await _commandFactory.Get<RequestPackageCommand>().For<LevelUpPopup>().Execute(controller.StopToken, controller.ViewContext))
			{
				return _uiFactory.CreateAndInitialize<LevelUpPopup>();
			}
			// This is the fallback whenever the chosen package request returns false, so the
			// method always hands back a freshly created popup.
			return _uiFactory.CreateAndInitialize<GenericLevelUpPopup>();
		}

		public async Task<SocialIntroPopup> CreateSocialIntroPopup(ControllerBase controller, LevelUpPopupInfo info)
		{
			SocialIntroPopup popup;
			// The popup is built only at exactly level 4, with TRS enabled and neither loyalty nor
			// TRS in maintenance.
			if (!_trsService.Enabled || _loyaltyService.IsMaintenance || _trsService.IsMaintenance || info.Level != 4)
			{
				popup = null;
			}
			else
			{
				popup = null;
				if (await _commandFactory.Get<RequestPackageCommand>().For<SocialIntroPopup>().Execute(controller.StopToken, controller.ViewContext))
				{
					popup = _uiFactory.CreateAndInitialize<SocialIntroPopup>();
					// The view is set from the current registration state and status before the
					// popup is shown.
					UpdateSocialIntroPopup(popup);
				}
			}
			return popup;
		}

		private void UpdateSocialIntroPopup(SocialIntroPopup popup)
		{
			// RegistrationState selects one of three views. The first name is passed only under
			// social network login and is otherwise an empty string.
			if (_gameSession.RegistrationState == "NEW_TELRANIA_USER")
			{
				popup.ApplyNewUserView(_loyaltyService.SocialStatus);
				return;
			}
			if (_gameSession.RegistrationState == "NEW_RENVATRA_USER")
			{
				popup.ApplyTelraniaUserView(_loyaltyService.SocialStatus, (_gameSession.LoginMode == LoginMode.SocialNetwork) 
					? _gameSession.UserInfo.first_name 
					: string.Empty);
				return;
			}
			popup.ApplyRenvatraUserView(_loyaltyService.SocialStatus, _loyaltyService.SocialStatus);
		}

		public async Task ShowSocialIntroPopup(ControllerBase controller, SocialIntroPopup popup)
		{
			// The variable is declared before it is assigned so the delegate can unsubscribe
			// itself. As a result, only the first status change during the modal refreshes the
			// view.
			Action<LoyaltyStatus, LoyaltyStatus> callback = null;
			callback = delegate
			{
				_loyaltyService.StatusChanged -= callback;
				UpdateSocialIntroPopup(popup);
			};
			_loyaltyService.StatusChanged += callback;
			OperationResult<SocialIntroPopup.Result> result;
			try
			{
				result = await controller.ViewContext.ShowModal(popup, controller.StopToken);
			}
			finally
			{
				// Removes the handler even if the status never changed or ShowModal threw;
				// removing a handler that is no longer attached does nothing.
				_loyaltyService.StatusChanged -= callback;
			}
			// Runs after any normal return from the modal, whatever the result, but not when
			// ShowModal throws.
			_trsService.NotifyAboutIntroductionPopup();
			if (!result.IsCompleted || (result.Result != SocialIntroPopup.Result.LearnMore && result.Result != SocialIntroPopup.Result.OpenWidget))
			{
				return;
			}
			// Maintenance is read again after the modal closes, so it can differ from what
			// CreateSocialIntroPopup saw. In that case a maintenance popup replaces the widget.
			if (_loyaltyService.IsMaintenance || _trsService.IsMaintenance)
			{
				Func<Popup<Unit>> createPopup = () => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>();
				await controller.CreateAndShowPopup(_overlayFactory, createPopup);
			}
			else
			{
				await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(controller, null);
			}
		}
	}
}
