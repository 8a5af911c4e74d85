/*
 * Layout arithmetic for the presentation: container centre, circle radius, draw order and the
 * left-edge x of each item in a row. The row step is at most item width times one minus the
 * overlap factor, shrunk to container width divided by count when the row would not fit; odd
 * counts centre the middle item, even counts centre the gap between the middle pair.
 */
namespace BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Calculation
{
    using System.Collections.Generic;
    using Evtero;

    internal class MultipleItemsPresentationCalculator : IMultipleItemsPresentationCalculator
    {
        public int CalculateXCenter(Rectangle rect)
        {
            return rect.Width/2;
        }

        public int CalculateYCenter(Rectangle rect)
        {
            return rect.Height/2;
        }

        public int CalculateRadius(Rectangle containerRect, Rectangle itemRect,
            int radiusCoefficient)
        {
            // Container height 400, coefficient 2 and item height 200 give 800 - 100 = 700.
            return containerRect.Height*radiusCoefficient - itemRect.Height/2;
        }

        public int CalculateCircleAnimationYCenter(Rectangle containerRect, Rectangle itemRect, int radiusCoefficient)
        {
            // Equal to the radius, so at angle zero the circle's top point lies at y 0.
            return CalculateRadius(containerRect, itemRect, radiusCoefficient);
        }

        public int CalculateDrawOrder(int itemIndex, int itemsCount)
        {
            return CalcualteIndexToMiddle(itemIndex, itemsCount) + 1;
        }

        public int[] CalculatePositions(int containerWidth, int xCenter, int itemsCount, int itemWidth, float ovelapItemsFactor)
        {
            var maxStep = (int)(itemWidth * (1 - ovelapItemsFactor));
            return itemsCount % 2 == 0 ? 
                CalculateEvenPositions(containerWidth, xCenter, itemWidth, itemsCount, maxStep) :
                CalculateOddPositions(containerWidth, xCenter, itemWidth, itemsCount, maxStep);
        }

        private int[] CalculateEvenPositions(int containerWidth, int xCenter, int itemWidth, int itemsCount, int maxStep)
        {
            var step = NormalizeStep(containerWidth, itemsCount, maxStep);
            // Overlap is how far neighbours cover each other; the middle pair straddles xCenter
            // and splits it, the left one taking an odd extra pixel.
            var overlap = itemWidth - step;
            var positions = new List<int>();
            var indexMiddleDown = itemsCount/2;
            for (var itemIndex = 0; itemIndex < itemsCount; itemIndex++)
            {
                // index from middle.
                var i = indexMiddleDown - CalcualteIndexToMiddle(itemIndex, itemsCount) - 1;
                var position = xCenter;
                if (itemIndex < indexMiddleDown)
                {
                    // Width 200, step 150, overlap 50 and xCenter 300 place four items at -25,
                    // 125, 275, 425; items 1 and 2 overlap from 275 to 325, around 300.
                    position -= (i + 1)*step + overlap - overlap/2;
                }
                else
                {
                    position += i*step - overlap/2;
                }
                positions.Add(position);
            }
            return positions.ToArray();
        }

        private int[] CalculateOddPositions(int containerWidth, int xCenter, int itemWidth, int itemsCount, int maxStep)
        {
            var step = NormalizeStep(containerWidth, itemsCount, maxStep);
            var positions = new List<int>();
            // The middle item's left edge; xCenter 300, width 200, step 120 place five items at
            // -40, 80, 200, 320, 440.
            var xCenterOffset = xCenter - itemWidth/2;
            var indexMiddleDown = itemsCount/2;
            for (var itemIndex = 0; itemIndex < itemsCount; itemIndex++)
            {
                // index from middle.
                var i = indexMiddleDown - CalcualteIndexToMiddle(itemIndex, itemsCount);
                var direction = itemIndex < indexMiddleDown ? -1 : 1;
                var position = xCenterOffset + i*step*direction;
                positions.Add(position);
            }
            return positions.ToArray();
        }

        private int NormalizeStep(int containerWidth, int itemsCount, int maxStep)
        {
            // for only middle item and next item accept overlapping.
            return itemsCount*maxStep > containerWidth 
                ? containerWidth/itemsCount 
                : maxStep;
        }

        private int CalcualteIndexToMiddle(int straightIndex, int itemsCount)
        {
            var indexMiddleDown = itemsCount/2;
            // Counts from the nearer end of the row: five items map to 0, 1, 2, 1, 0.
            return straightIndex >= indexMiddleDown ? itemsCount - straightIndex - 1 : straightIndex;
        }
    }
}
