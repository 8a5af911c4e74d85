/*
 * Declares an animation contract for several items: it takes settings, then the items with the
 * container's bounding rectangle, and shows them through ShowPresentation, whose Task<Unit>
 * completes without a value. Deinitialize is the counterpart to Initialize.
 */
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.View;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Animation
{
	internal interface IMultipleItemsPresentationAnimation
	{
		void Configure(MultipleItemsPresentationSettings settings);
		void Initialize(IMultipleItemsPresentationItem[] items, Rectangle containerBoundingRect);
		void Deinitialize();
		Task<Unit> ShowPresentation();
	}
}
