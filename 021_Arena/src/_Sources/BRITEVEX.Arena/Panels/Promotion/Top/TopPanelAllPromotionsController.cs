/*
 * Owns the top-panel promotion controllers and the state object they share. It keeps only the
 * enabled controllers, sorted by a fixed badge priority, and lets the first one that claims the
 * badge slot hide the badges of the ones ranked after it. Badges are refreshed on start, when the
 * update service reports new promotions, and on a top-panel update message from the event bus. A
 * level-up message asks the update service for a delayed refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EventBus;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using ArenaNavigationSource = BRITEVEX.Arena.Arena.Arena.ArenaNavigationSource;
using BRITEVEX.Arena.Panels.TopPanelParts.Events;
using BRITEVEX.Contracts.Promotions;
using SM.Facebook.Session;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Promotions;
using BRITEVEX.Promotions.Contracts.View;
using BRITEVEX.Promotions.Service;
using SYDENOR.Common.UI;
using EventBus.Extensions;
using Evtero.Ext;

namespace BRITEVEX.Arena.Panels.Promotion.Top
{
	public class TopPanelAllPromotionsController : ControllerBase, ITopPanelAllPromotionsController
	{
		private readonly PromotionsUpdateService _promotionsUpdateService;
		private readonly IEventBusSubscriber _eventBusSubscriber;
		/// <summary>
		/// Badge priority order. A controller earlier in this array gets the first chance to claim
		/// the badge slot.
		/// </summary>
		private readonly Type[] _promotionBadgesPriority = { typeof(RemotePromotionsController), typeof(LevelRushPromotionController), typeof(SalePromotionController), typeof(PiggyPromotionController), typeof(LevelPromotionController) };
		private readonly List<TopPanelPromotionControllerBase> _promotionControllers;
		private IDisposable[] _subscriptions;

		public TopPanelAllPromotionsController(PromotionsUpdateService promotionsUpdateService, IEnumerable<TopPanelPromotionControllerBase> promotionControllers, IEventBusSubscriber eventBusSubscriber)
		{
			// Controllers are filtered once here, so a controller that becomes enabled later is
			// not added. Types missing from the priority array get index -1 and sort ahead of
			// every listed type. Because OrderBy is stable, those keep the order in which they
			// were supplied.
			_promotionControllers = promotionControllers.Where(c => c.IsEnabled).OrderBy(controller => Array.IndexOf(_promotionBadgesPriority, controller.GetType())).ToList();
			foreach (var promotionController in _promotionControllers)
			{
				AddController(promotionController);
			}
			_promotionsUpdateService = promotionsUpdateService;
			// This subscription lasts until OnDispose, across stop and start cycles.
			// ShowPromoBadges guards itself with IsControllerAlive.
			_promotionsUpdateService.PromotionsUpdated += OnPromotionsUpdated;
			_eventBusSubscriber = eventBusSubscriber;
			// A single state object is created here and shared through the property holder by the
			// promotion and sharing controllers.
			PromotionsState = new TopPanelPromotionsState();
		}

		private void OnPromotionsUpdated()
		{
			Parent.DispatchDivingEvent(new PromotionsUpdatedEvent());
			ShowPromoBadges();
		}
		public ApplicationState PanelApplicationState
		{
			get
			{
				return PropertyHolder.Get<ApplicationState>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public ArenaNavigationSource NavigatedFrom
		{
			get
			{
				return PropertyHolder.Get<ArenaNavigationSource>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public TopPanelPromotionsState PromotionsState
		{
			get
			{
				return PropertyHolder.Get<TopPanelPromotionsState>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public ControllerBase GetControllerBase
		{
			get
			{
				return this;
			}
		}

		public IPromotionsView PromotionsView
		{
			get
			{
				return PropertyHolder.Get<IPromotionsView>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public IPiggyPromotionView PiggyPromotionView
		{
			get
			{
				return PropertyHolder.Get<IPiggyPromotionView>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public IXpPromotionView XpPromotionView
		{
			get
			{
				return PropertyHolder.Get<IXpPromotionView>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public ILevelPromotionView LevelPromotionView
		{
			get
			{
				return PropertyHolder.Get<ILevelPromotionView>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public ISRPromotionView SRPromotionView
		{
			get
			{
				return PropertyHolder.Get<ISRPromotionView>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public ISalePromotionView SalePromotionView
		{
			get
			{
				return PropertyHolder.Get<ISalePromotionView>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public ILevelRushPromotionView LevelRushPromotionView
		{
			get
			{
				return PropertyHolder.Get<ILevelRushPromotionView>();
			}
			set
			{
				PropertyHolder.Set(value);
			}
		}

		public void ShowPromoBadges()
		{
			if (IsControllerAlive)
			{
				bool needHideAdditionalPromo = false;
				foreach (var promotionController in _promotionControllers)
				{
					if (!needHideAdditionalPromo)
					{
						// Once a controller returns true, each controller after it gets
						// ResetPromoIndication instead of a badge. For example, if LevelRush
						// returns true, then Sale, Piggy and Level are reset. Every controller
						// still gets ShowPromoIndication.
						needHideAdditionalPromo = promotionController.ShowPromoBadges();
					}
					else
					{
						promotionController.ResetPromoIndication();
					}
					promotionController.ShowPromoIndication();
				}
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
			// The same state object is also stored in the parent's property holder.
			PropertyHolder.ParentPropertyHolder.Set(PromotionsState);
			// The topic and event names match the constants in TopPanelPromotionEvents. The
			// handles are kept so OnStop can dispose them.
			_subscriptions = new[] {
				_eventBusSubscriber.Subscribe<int>(
					"SM.Machines:LevelUp", "LevelUpFinished",
					OnLevelUp
				),
				_eventBusSubscriber.SubscribeSimple("TopPanelPromotionEvents", "TopPanelPromotionEvents.Update", ShowPromoBadges),
			};
			ShowPromoBadges();
		}

		protected override void OnStop()
		{
			// Only the event-bus subscriptions end here. The update-service handler stays until
			// OnDispose.
			_subscriptions.DisposeAll();
			foreach (var promotionController in _promotionControllers)
			{
				promotionController.HidePromoIndication();
			}
		}

		protected override void OnDispose()
		{
			_promotionsUpdateService.PromotionsUpdated -= OnPromotionsUpdated;
		}

		protected override void OnViewContextChanged(IViewContext viewContext)
		{
			// Storing the view context in the property holder is what child controllers react to
			// in their HandleEvent overrides.
			PropertyHolder.Set(viewContext);
		}

		private void OnLevelUp(int level)
		{
			// Level-ups request a delayed promotions refresh instead of redrawing the badges
			// directly.
			_promotionsUpdateService.UpdatePromotionsWithDelay(true);
		}
	}
}
