/*
 * Scrolls a table node to a content offset, either at once or animated on the node's frame pulse.
 * It also computes an item's local position from row and column sizes. The async form passes
 * TaskUtils.FromCallback's completion callback as onDone.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using Evtero.Ext.Utils;
using Core.Utils;
using Evtero.MVC;
using Index = Evtero.MVC.Index;

namespace SYDENOR.Common.UI
{
    public static class TableNodeExtension
    {
        public static Task ScrollToPositionAsync(this TableNode tableNode, Vector2D targetPosition,
            int animationTime = 0, Func<float, float> eazingFunc = null)
        {
            return TaskUtils.FromCallback(
                completeApplier => tableNode.ScrollToPosition(targetPosition, animationTime, eazingFunc, completeApplier));
        }
        
        public static void ScrollToPosition(this TableNode tableNode, Vector2D targetPosition, int animationTime = 0, Func<float, float> eazingFunc = null, Action onDone = null)
        {
            // Zero or negative times jump straight to the target and call onDone synchronously.
            if (animationTime > 0)
            {
                tableNode.ScrollToPositionAnimated(targetPosition, animationTime, eazingFunc, onDone);
            }
            else
            {
                tableNode.ContentOffset = targetPosition;
                
                if (onDone != null)
                    onDone();
            }
        }

        public static Animator ScrollToPositionAnimated(this TableNode tableNode, Vector2D targetPosition, int animationTime, Func<float, float> eazingFunc, Action onDone)
        {
            var animator = new Animator(tableNode.FramePulse);

            // The start is captured once, and t moves from 0 to 1 over animationTime; for example,
            // start (0,100), target (0,300) and t 0.5 give (0,200).
            var startPosition = tableNode.ContentOffset;
            var offset = new Vector2D(targetPosition.X - startPosition.X, targetPosition.Y - startPosition.Y);
      
            animator.LinearInterpolationWithDone(animationTime, 0, 1,
                t => { tableNode.ContentOffset = new Vector2D { X = startPosition.X + offset.X * t, Y = startPosition.Y + offset.Y * t }; }, eazingFunc, onDone);

            // The Task and void forms discard this animator.
            return animator;
        }

        public static Vector2D GetItemLocalPosition(this TableNode tableNode, Index index)
        {
            // Sums the widths of earlier columns and the heights of earlier rows; with row heights
            // 40 and 60, row 2 starts at y 100 and row 0 at 0.
            return new Vector2D(CalculateItemPosition(index.Column, tableNode.ColumnWidth), CalculateItemPosition(index.Row, tableNode.RowHeight));
        }

        private static float CalculateItemPosition(int itemId, Func<int, int> sizeProvider)
        {
            var position = 0f;
            // A zero or negative index skips the loop and yields 0.
            for (var i = 0; i < itemId; i++)
            {
                position += sizeProvider(i);
            }

            return position;
        }
    }
}
