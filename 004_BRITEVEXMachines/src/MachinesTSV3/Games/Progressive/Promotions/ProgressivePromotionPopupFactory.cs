/*
 * Chooses which promotion popup scene to load for a win result and creates it through the UI
 * factory.
 */
using ContentSystem.Scenes;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
	class ProgressivePromotionPopupFactory
	{
		private readonly MachinesUIFactory _resourceFactory;

		public ProgressivePromotionPopupFactory(MachinesUIFactory resourceFactory)
		{
			_resourceFactory = resourceFactory;
		}

		/// <summary>
		/// Mega is checked first, then Major, so with several flags the highest prize decides:
		/// Mini|Major loads major.object. Any other value, None included, loads mini.object.
		/// </summary>
		public ProgressivePromotionPopup CreateAndInitialize(ProgressivePromotionType type)
		{
			if (type.HasFlag(ProgressivePromotionType.Mega))
			{
				return _resourceFactory.CreateAndInitialize<ProgressivePromotionPopup>("slot/popups/promo/mega.object", SceneVersion.v3);
			}
			if (type.HasFlag(ProgressivePromotionType.Major))
			{
				return _resourceFactory.CreateAndInitialize<ProgressivePromotionPopup>("slot/popups/promo/major.object", SceneVersion.v3);
			}
			return _resourceFactory.CreateAndInitialize<ProgressivePromotionPopup>("slot/popups/promo/mini.object", SceneVersion.v3);
		}
	}
}
