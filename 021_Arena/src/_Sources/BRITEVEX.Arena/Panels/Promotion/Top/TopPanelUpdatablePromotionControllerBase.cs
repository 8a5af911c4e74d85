/*
 * Provides a base for top-panel controllers that rebuild their state whenever the session's
 * promotions change. It subscribes to the session's PromotionsUpdated event in OnInitialize and
 * removes that subscription in OnStop. Each update calls the derived UpdatePromotionsState, which
 * reads whatever it needs without receiving the repository.
 */
using BRITEVEX.Promotions.Model;
using BRITEVEX.Promotions.Repository;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Analytics;
using BRITEVEX.Contracts.Promotions;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Promotions.Service;
using PromotionsRepository = BRITEVEX.Shared.Common.Model.PromotionsRepository;
namespace BRITEVEX.Arena.Panels.Promotion.Top
{
	public abstract class TopPanelUpdatablePromotionControllerBase : TopPanelPromotionControllerBase
	{

		protected abstract void UpdatePromotionsState();

		protected TopPanelUpdatablePromotionControllerBase(RenvatraAnalytics analytics, GameSession gameSession)
			: base(analytics, gameSession)
		{
		}

		protected override void OnInitialize()
		{
			_gameSession.PromotionsUpdated += UpdatePromotionUI;
		}

		protected override void OnStart()
		{
		}

		protected override void OnStop()
		{
			_gameSession.PromotionsUpdated -= UpdatePromotionUI;
		}

		protected override void OnDispose()
		{
		}

		protected void UpdatePromotionUI(PromotionsRepository repository)
		{
			// The repository argument is ignored. Derived classes read current data from the
			// session themselves.
			UpdatePromotionsState();
		}
	}
}
