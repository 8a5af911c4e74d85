/*
 * Handles the share buttons of the top-panel loyalty and XP promotion popups. It is wired to the
 * view only when sharing is enabled. On a click it reads the current promotion id from the shared
 * top-panel state, sends a share command for that promotion and waits for the result. On success
 * it records in the promo settings that the promotion was shared. After the share attempt it logs
 * a share analytics event, whatever the result, as long as the controller has not been stopped or
 * ended in the meantime.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Shared.Promotion.View;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Promotions.Model;
using BRITEVEX.Analytics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.Promotion.Model;
using BRITEVEX.Sharing.API.Model;
using BRITEVEX.Promotions.Model.Sharing;
using BRITEVEX.RegistrationReminders.API.Model;
using BRITEVEX.Shared.Settings.Properties;
using Core.Controllers.Infra;
using Core.Controllers.Infra.Events;
using BRITEVEX.Promotions.Contracts;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Settings;
using EventBus.Extensions;
using BRITEVEX.Contracts.SocialNetwork;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
	public class TopPanelPromotionSharingController : ControllerBase
	{
		private readonly GameSession _gameSession;

		private readonly PromoSettings _promoSettings;

		private readonly PromotionSharingSettings _promotionSharingSettings;

		private readonly RenvatraAnalytics _analytics;

		private readonly ShareCommandProxy _commandProxy;

		private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;


		public TopPanelPromotionSharingController(GameSession gameSession, PromoSettings promoSettings, PromotionSharingSettings promotionSharingSettings, RenvatraAnalytics analytics, ShareCommandProxy commandProxy, ISocialNetworkProfileProvider socialNetworkProfileProvider)
		{
			_gameSession = gameSession;
			_promoSettings = promoSettings;
			_promotionSharingSettings = promotionSharingSettings;
			_analytics = analytics;
			_commandProxy = commandProxy;
			_socialNetworkProfileProvider = socialNetworkProfileProvider;
		}

		private ITopPanelPromotionsSharingView TopPanelPromotionsSharingViewView
		{
			get
			{
				return PropertyHolder.Get<ITopPanelPromotionsSharingView>();
			}
		}

		private TopPanelPromotionsState PromotionsState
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

		protected override void OnInitialize()
		{
		}

		protected override void OnStart()
		{
			// Handlers are added only when sharing is enabled. OnStop removes them either way, and
			// removing a handler that was never added leaves the event unchanged.
			if (_promotionSharingSettings.SharingEnabled())
			{
				TopPanelPromotionsSharingViewView.OnSrWindowShareBtnClicked += OnSrWindowShare;
				TopPanelPromotionsSharingViewView.OnXpPopupShareBtnClicked += OnXpPopupShare;
			}
		}

		protected override void OnStop()
		{
			TopPanelPromotionsSharingViewView.OnSrWindowShareBtnClicked -= OnSrWindowShare;
			TopPanelPromotionsSharingViewView.OnXpPopupShareBtnClicked -= OnXpPopupShare;
		}

		protected override void OnDispose()
		{
		}

		protected override bool HandleEvent(IEvent e)
		{
			base.HandleEvent(e);
			var propertyDispatchEvent = e as PropertyDispatchEvent;
			if (propertyDispatchEvent != null && typeof(IViewContext).Equals(propertyDispatchEvent.Key))
			{
				var viewContext = PropertyHolder.Get<IViewContext>();
				SetViewContext(viewContext);
				SetCanvas(viewContext.View);
			}
			return false;
		}

		private async void OnSrWindowShare()
		{
			// PromoLoyalty is the value that SRPromotionController.SetupLoyalty recorded. Any
			// other value, such as the initial NotAvailable, shares nothing.
			switch (PromotionsState.PromoLoyalty)
			{
				case GamePromotion.PromoLoyaltySR:
					var loyaltyShareResult = await SharePromotion(GamePromotion.PromoLoyaltySR);
					// The share await may outlive the controller, so settings and analytics are
					// skipped once it is no longer alive.
					if (!IsControllerAlive)
					{
						break;
					}
					if (loyaltyShareResult.ResultType == ShareOperationResult.Success)
					{
						_promoSettings.IsPromoBoostShared = true;
					}
					// The analytics event is logged after every completed share attempt, not only
					// after a successful one.
					TrackUI(GamePromotion.PromoLoyaltySR);
					break;
				case GamePromotion.PromoBoostMeTrigger:
					var boostShareResult = await SharePromotion(GamePromotion.PromoBoostMeTrigger);
					if (!IsControllerAlive)
					{
						break;
					}
					if (boostShareResult.ResultType == ShareOperationResult.Success)
					{
						_promoSettings.IsPromoDoubleSPShared = true;
					}
					TrackUI(GamePromotion.PromoBoostMeTrigger);
					break;
			}
		}

		private async void OnXpPopupShare()
		{
			// PromoXp in the shared state chooses between the double-XP and level-up share. Any
			// other value does nothing.
			switch (PromotionsState.PromoXp)
			{
				case GamePromotion.PromoDoubleXpTrigger:
				{
					var shareResult = await SharePromotion(GamePromotion.PromoDoubleXpTrigger);
					// The XP share path uses the stop token to detect that the controller stopped
					// during the share.
					if (StopToken.IsCancellationRequested)
					{
						break;
					}
					if (shareResult.ResultType == ShareOperationResult.Success)
					{
						_promoSettings.IsPromoDoubleXpShared = true;
					}
					TrackUI(GamePromotion.PromoDoubleXpTrigger);
					break;
				}
				case GamePromotion.PromoLevelUpXp:
				{
					var shareResult = await SharePromotion(GamePromotion.PromoLevelUpXp);
					if (StopToken.IsCancellationRequested)
					{
						break;
					}
					if (shareResult.ResultType == ShareOperationResult.Success)
					{
						_promoSettings.IsPromoLevelUpShared = true;
					}
					TrackUI(GamePromotion.PromoLevelUpXp);
					break;
				}
			}
		}

		private Task<ShareResult> SharePromotion(GamePromotion gamePromotion)
		{
			// The promotion must exist in the session, because its Id and Type are read without a
			// null check.
			var promotionModel = _gameSession.Promotions.Get(gamePromotion);
			var promotionSharing = new SpecialPromotionSharing(promotionModel.Id, promotionModel.Type, _socialNetworkProfileProvider.FirstName);
			// The view context and stop token go with the command, so the share runs in this
			// controller's UI context and can be cancelled when it stops.
			return _commandProxy.Execute("SM.Sharing", "Share", new ShareParams(promotionSharing, ViewContext, StopToken, RegistrationReminderTriggers.PromotionSharing));
		}

		private void TrackUI(GamePromotion promoType)
		{
			var analitycsConst = promoType.ToAnalitycs();
			// Logs a share event, unlike the impression event in the base class, under the same
			// "transaction" funnel.
			_analytics.LogEvent(_analytics.CreateEventBuilder(PromotionDialogEvents.PromotionDialogShareEvent(analitycsConst.Item1)).ApplyFunnel("transaction").Build());
		}
	}
}
