/*
 * Declares integer geometry for laying out several items: the center of a rectangle, a radius and
 * circle Y center scaled by an integer coefficient, a draw order per item number, and an array of
 * horizontal positions that uses an overlap factor.
 */
using Evtero;

namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Calculation
{
	internal interface IMultipleItemsPresentationCalculator
	{
	    int CalculateXCenter(Rectangle rect);
	    int CalculateYCenter(Rectangle rect);
	    int CalculateRadius(Rectangle containerRect, Rectangle itemRect, int radiusCoefficient);
	    int CalculateCircleAnimationYCenter(Rectangle containerRect, Rectangle itemRect, int radiusCoefficient);
	    int CalculateDrawOrder(int itemNumber, int itemsCount);
	    int[] CalculatePositions(int containerWidth, int xCenter, int itemsCount, int itemWidth, float ovelapItemsFactor);
    }
}
