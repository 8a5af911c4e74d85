/*
 * Declares one presentation strategy: Configure with settings, Initialize with the items, the
 * container and item rectangles and center coordinates, a ShowPresentation call that is awaited
 * and can be stopped through a CancellationToken, and Deinitialize. Unlike the animation contract,
 * the item rectangle and center are passed in rather than worked out here.
 */
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Settings;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.View;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Strategy
{
	public interface IMultipleItemsPresentationStrategy
	{
		void Configure(MultipleItemsPresentationSettings settings);
		void Initialize(IMultipleItemsPresentationItem[] items, Rectangle containerBoundingRect, Rectangle itemRect,
			int xCenter, int yCenter);
		void Deinitialize();
		Task<Unit> ShowPresentation(CancellationToken stopToken);
	}
}
