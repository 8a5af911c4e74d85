/*
 * Runs the gift popup for one scoreboard friend and completes with Unit once it closes. On start
 * it locks the view behind an overlay, computes the gifting states and waits for the popup's
 * remote resources, then shows the popup. Each button handler sends one coupon kind through
 * GiftManager, wrapped in a retry-on-no-internet strategy and an error-popup strategy, then closes
 * the popup. The SlotoCards button first opens a duplicates picker, which is fed the tradables
 * cached while the states were computed. Completion comes early if loading fails or the controller
 * dies, otherwise after the popup closes.
 */
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using System;
using BRITEVEX.Shared.Collectibles;
using Core;
using Core.Utils;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Collectibles.Controller;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Service;
using SM.Segmentation.API;
using BRITEVEX.Promotions.Model;
using BRITEVEX.FriendScoreboard.API.Model;
using Linq.Extras;
using XLog;
using Evtero;
using Evtero.Ext;


namespace BRITEVEX.Arena.FriendScoreboard
{
	using ICollectiblesService = BRITEVEX.Shared.Collectibles.ICollectiblesService;

	public partial class FriendScoreboardGiftingController : UIControllerWithResultBase<Unit>, ICommandFactoryAware
	{
		/// <summary>
		/// Carries the friend who receives the gift. Its SocialNetworkId is the recipient for every
		/// send and every eligibility check.
		/// </summary>
		public class Parameters
		{
			public readonly FriendUserModel GiftRecipient;

			public Parameters(FriendUserModel giftRecipient)
			{
				GiftRecipient = giftRecipient;
			}
		}
		
		private readonly Parameters _parameters;
		private readonly GiftManager _giftManager;
		private readonly GameSession _gameSession;
		private readonly IUserCouponStatsService _userCouponStatsService;
		private readonly IControllerFactory _controllerFactory;
		private readonly ICommandFactory _commandFactory;
		private readonly ICollectiblesService _collectiblesService;
		private readonly ISlotoCardsTradablesService _cardsTradablesService;
		private readonly ICollectiblesAlbumService _collectiblesAlbumService;
		private readonly IFeatureProvider _featureProvider;
		private readonly IRemoteAssetsHandler _assetsHandler;
		private readonly ExecutionStrategies _executionStrategies;

		private FriendScoreboardGiftPopup _giftPopup;
		
		private SendSlotoCardsState _sendSlotoCardsState;
		private SendCoinsState _sendCoinsState;
		private SendMysteryGiftInfo _sendMysteryGiftInfo;
		/// <summary>
		/// Stays Empty unless GetSendSlotoCardsState reaches the tradables fetch.
		/// SelectSlotoCardAndSend passes its albums to the picker.
		/// </summary>
		private SlotoCardsTradablesModel _slotoCardsTradablesModel = SlotoCardsTradablesModel.Empty;

		
		public FriendScoreboardGiftingController(Parameters parameters, UIFactory uiFactory, GiftManager giftManager, GameSession gameSession, ExecutionStrategies executionStrategies,
			IUserCouponStatsService userCouponStatsService, IControllerFactory controllerFactory, IOverlayFactory overlayFactory, ICommandFactory commandFactory, ICollectiblesService collectiblesService, 
			IRemoteAssetsHandler assetsHandler, ISlotoCardsTradablesService cardsTradablesService, ICollectiblesAlbumService collectiblesAlbumService, IFeatureProvider featureProvider) : base(uiFactory, overlayFactory)
		{
			_parameters = parameters;
			_giftManager = giftManager;
			_gameSession = gameSession;
			_executionStrategies = executionStrategies;
			_userCouponStatsService = userCouponStatsService;
			_controllerFactory = controllerFactory;
			_commandFactory = commandFactory;
			_collectiblesService = collectiblesService;
			_assetsHandler = assetsHandler;
			_cardsTradablesService = cardsTradablesService;
			_collectiblesAlbumService = collectiblesAlbumService;
			_featureProvider = featureProvider;
		}

		public ICommandFactory CommandFactory => _commandFactory;

		protected override void OnInitialize()
		{
		}

		protected override async void OnStart()
		{
			_assetsHandler.RequestResources("gifts_popup");
			bool resourcesLoaded;
			// The view lock and overlay are held only while states and resources load. Both are
			// released before the popup is created.
			using (var lockedContext = await ViewContext.Lock())
			using (OverlayFactory.Show(lockedContext))
			{
				await UpdateGiftingStates();
				resourcesLoaded = await _assetsHandler.RequestAndWait("gifts_popup", StopToken);
			}
			// If the controller stopped during loading or the resources failed, it completes
			// without creating a popup.
			if (!IsControllerAlive || !resourcesLoaded)
			{
				 Complete(Unit.Nothing);
				 return;
			}
			_giftPopup = UIFactory.CreateAndInitialize<FriendScoreboardGiftPopup>();
			// The states are passed once here and are not recomputed while the popup is open, even
			// after a send.
			_giftPopup.
			  AsSendSlotoCards(_sendCoinsState, _sendMysteryGiftInfo,  _sendSlotoCardsState);

			  _giftPopup.SendSlotoCardsClicked += OnSendSlotoCardsClicked;
			  _giftPopup.SendCoinsClicked += OnSendCoinsClicked;
			  _giftPopup.SendMysteryGiftClicked += OnSendMisteryGiftClicked;
			  
			  // Waits until the popup closes, which each click handler triggers with DoClose once
			  // its send has returned.
			  await ViewContext.Show<Unit, Evtero.Scene.V3.AbstractNode>(_giftPopup, StopToken);

			  Complete(Unit.Nothing);
		}

		

		protected override void OnStop()
		{
			
		}

		protected override void OnDispose()
		{
			TypeExtensions.DisposeIfNotNull(_giftPopup);
		}

		private async void OnSendCoinsClicked()
		{
			await SendGift(CouponKind.FreeCoins, _parameters.GiftRecipient.SocialNetworkId);
			// DoClose is reached only after the awaited SendGift returns.
			_giftPopup.DoClose(Unit.Nothing);
		}

		
		private async void OnSendMisteryGiftClicked()
		{
			await SendGift(CouponKind.MysteryGift, _parameters.GiftRecipient.SocialNetworkId);
			_giftPopup.DoClose(Unit.Nothing);
		}

		private async void OnSendSlotoCardsClicked()
		{
			await SelectSlotoCardAndSend();
			_giftPopup.DoClose(Unit.Nothing);
		}

		private async Task SelectSlotoCardAndSend()
		{
			// Opens the duplicates picker as a child controller over the cached albums. Its result
			// is the array of picked cards.
			var operation = await this.CreateAndAddController<CollectiblesDuplicatesSendController, CardModel[]>(
				_controllerFactory,
				OverlayFactory,
				cf =>
					cf.CreateEx<CollectiblesDuplicatesSendController>(new CollectiblesDuplicatesSendController.Parameters(
						_slotoCardsTradablesModel.AlbumsWithTradables, -1)));

			if (!IsControllerAlive)
			{
				return;
			}

			// Nothing is sent unless the picker operation completed; either way the caller closes
			// the popup afterwards.
			if (operation.IsCompleted)
			{
				using (var lockedContext = await ViewContext.Lock())
				using (OverlayFactory.Show(lockedContext))
				{
					await Exec.AsyncBlock(() =>
					{
						// One request sends every picked card id to the single recipient.
						return _giftManager.SendGiftWithData(CouponKind.CollectiblesCard,
							new[] {_parameters.GiftRecipient.SocialNetworkId},
							operation.Result.Select(x => x.Id).ToArray(operation.Result.Length));
					})
						.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, StopToken))
						.With(func => _executionStrategies.ShowErrorPopupOnRecoverableException(func, lockedContext))
						.Build();
				}

				// After the send, each picked card's Count in the cached model drops by one, one
				// copy per picked card.
				foreach (var cardModel in operation.Result)
				{
					cardModel.Count--;					
				}
			}
		}

		/// <summary>
		/// Shared by the coins and mystery gift buttons, it holds the view lock and overlay for the
		/// whole call. RetryIfNoInternetWithPopup wraps the send first, and
		/// ShowErrorPopupOnRecoverableException wraps that.
		/// </summary>
		private async Task SendGift(CouponKind couponKind, string recipientId)
		{
			using (var lockedContext = await ViewContext.Lock())
			using (OverlayFactory.Show(lockedContext))
			{
				await Exec.AsyncBlock(() =>
					{
						return _giftManager.SendGift(couponKind, recipientId);
					})
					.With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, lockedContext, StopToken))
					.With(func => _executionStrategies.ShowErrorPopupOnRecoverableException(func, lockedContext))
					.Build();
			}
		}
		/// <summary>
		/// The gift manager and the coupon stats service must both allow this recipient; if either
		/// refuses, the state becomes AlreadySent.
		/// </summary>
		private bool CanSendSlotoCard(string recipientId)
		{
			return _giftManager.CanSendGiftTo(CouponKind.CollectiblesCard, recipientId) &&
			       _userCouponStatsService.CanSendGiftTo(CouponGroupKind.CollectiblesCard, recipientId);
		}
		
		private bool CanSendFreeCoins(string recipientId)
		{
			// The stats check uses the UserToUser coupon group, not a group named after free
			// coins.
			return _giftManager.CanSendGiftTo(CouponKind.FreeCoins, recipientId) &&
			       _userCouponStatsService.CanSendGiftTo(CouponGroupKind.UserToUser, recipientId);
		}

		/// <summary>
		/// When the refresh failed, counts are marked unavailable with sendCount 0 and sendLimit
		/// Int32.MaxValue. Since 0 &gt;= Int32.MaxValue is false, the state can then never be
		/// MaxedOut. If the segment is disabled, the state is Unavailable whatever the counts are.
		/// </summary>
		private SendMysteryGiftInfo GetSendMysteryGiftInfo(bool refreshSucceeded)
		{
			int sendLimit;
			int sendCount;
			bool countAvailable;
			if (refreshSucceeded)
			{
				countAvailable = true;
				sendLimit = _userCouponStatsService.GetSendLimit(CouponKind.MysteryGift);
				sendCount = _userCouponStatsService.GetSentStatus(CouponKind.MysteryGift);
			}
			else
			{
				countAvailable = false;
				sendCount = 0;
				sendLimit = Int32.MaxValue;
			}

			SendMysteryGiftState state;
			if (_featureProvider.IsSegmentIdEnabled(SegmentIdDefines.GiftMysteryGiftId))
			{
				// Example: limit 3 and 3 sent gives MaxedOut, and the per-recipient checks are
				// skipped.
				if (sendCount >= sendLimit)
				{
					state = SendMysteryGiftState.MaxedOut;
				}
				else
				{
					var recipientId = _parameters.GiftRecipient.SocialNetworkId;
					if (_giftManager.CanSendGiftTo(CouponKind.MysteryGift, recipientId) && _userCouponStatsService.CanSendGiftTo(CouponGroupKind.MysteryGift, recipientId))
					{
						state = SendMysteryGiftState.CanSend;
					}
					else
					{
						state = SendMysteryGiftState.AlreadySent;
					}
				}
			}
			else
			{
				state = SendMysteryGiftState.Unavailable;
			}
			
			MysteryGiftMultiplier multiplierModel;
			// Either promotion turns the multiplier on. Its data comes from GetFirstEnabled, which
			// lists the regular multiplier before the one-time one. With neither promotion on, the
			// model is null.
			if (_gameSession.Promotions.IsEnabled(GamePromotion.MysteryGiftMultiplier, false) ||
			    _gameSession.Promotions.IsEnabled(GamePromotion.MysteryGiftOneTimeMultiplier, false))
			{
				multiplierModel = _gameSession.Promotions.GetFirstEnabled(GamePromotion.MysteryGiftMultiplier,
					GamePromotion.MysteryGiftOneTimeMultiplier).GetData<MysteryGiftMultiplier>();
			}
			else
			{
				multiplierModel = null;
			}
			return new SendMysteryGiftInfo(countAvailable, sendCount, sendLimit, state, multiplierModel);
		}
	}
}
