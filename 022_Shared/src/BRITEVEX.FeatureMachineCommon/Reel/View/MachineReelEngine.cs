/*
 * Produces the endless run of symbol names a reel shows and arranges it so a chosen stop position
 * appears at a set point. NextItem dequeues one name at a time and refills from the stored symbols
 * whenever the queue runs out. SetResult swaps in the final symbols and rebuilds the queue so the
 * stop item lands after whole rounds. Start clears the computed stop point, so IsReachStopItems
 * reports false until the next result.
 */
using System.Collections.Generic;
using System.Linq;
using Linq.Extras;

namespace BRITEVEX.FeatureMachineCommon.Reel.View
{
    public class MachineReelEngine : IMachineReelEngine
    {
        private const int EmptyPosition = -1;

        private Queue<string> _reelItemsOriginal = new Queue<string>();
        private Queue<string> _reelItemsCurrent = new Queue<string>();

        /// <summary>
        /// Index of the item most recently returned within the current queue; -1 means nothing has
        /// been shown since the last refill or rebuild.
        /// </summary>
        private int _lastShownPosition = EmptyPosition;
        private int _stopPosition = EmptyPosition;
        /// <summary>
        /// Queue index where the stop items begin; -1 until SetResult computes it.
        /// </summary>
        private int _stopItemsFirstPosition = EmptyPosition;

        private int _itemsCountPerRound;
        private int _stopHolderIndex;

        public void Initialize(
            IEnumerable<string> reelItems,
            int itemsCountPerRound,
            int stopHolderIndex)
        {
            _itemsCountPerRound = itemsCountPerRound;
            _stopHolderIndex = stopHolderIndex;

            _reelItemsOriginal = ToQueue(reelItems);

            UpdateQueue();
        }

        public void Start()
        {
            _stopPosition = EmptyPosition;
            _stopItemsFirstPosition = EmptyPosition;
        }

        public void Stop()
        {

        }

        public void SetResult(IEnumerable<string> finalReelItems, int stopPosition, int loopItemsCountBeforeStop)
        {
            _reelItemsOriginal = ToQueue(finalReelItems);

            _stopPosition = stopPosition;

            ConfigureQueueForStop(loopItemsCountBeforeStop);
        }

        public string NextItem()
        {
            UpdateQueue();

            // Incremented before the dequeue, so after the first call it is 0, the index of the
            // item just returned.
            _lastShownPosition++;

            return _reelItemsCurrent.Dequeue();
        }

        public bool IsReachStopItems()
        {
            return _lastShownPosition + 1 == _stopItemsFirstPosition || //Every time engine ask for the next item it increases _lastShownPosition by one. This is why I use "+ 1" 
                   _lastShownPosition == _reelItemsOriginal.Count && _stopItemsFirstPosition == 0;
        }

        private void UpdateQueue()
        {
            // When the current queue is exhausted, the next items come from a fresh copy of the
            // stored symbols and positions restart at -1. After SetResult, that copy is the final
            // symbols in their own order.
            if (_reelItemsCurrent.Count == 0)
            {
                _reelItemsCurrent = ToQueue(_reelItemsOriginal);
                _lastShownPosition = EmptyPosition;
            }
        }

        private void ConfigureQueueForStop(int loopItemsCountBeforeStop)
        {
            if (_stopPosition == EmptyPosition)
                return;

            // Rounds the loop count up to the next multiple of the round size and adds at least
            // one round: with 5 per round, 0 gives 5, 5 gives 10 and 7 gives 10.
            var anticipationItemsCount = loopItemsCountBeforeStop + _itemsCountPerRound - loopItemsCountBeforeStop % _itemsCountPerRound;

            // The stop item is placed at this index, which is the round boundary plus the holder
            // offset; the field keeps only the boundary.
            var stopItemsFirstPosition = anticipationItemsCount + _stopHolderIndex;
            _stopItemsFirstPosition = anticipationItemsCount;

            var finalReelItemsList = new List<string>();

            // The stop position lies past the target, so the leading items are dropped to shift
            // the stop item down. For example, stop 15 and target 12 removes 3 items.
            if (_stopPosition > stopItemsFirstPosition)
            {
                var stopItems = _reelItemsOriginal.ToList();
                var removeCount = _stopPosition - stopItemsFirstPosition;
                stopItems.RemoveRange(0, removeCount);
                finalReelItemsList.AddRange(stopItems);
            }

            // The stop position lies before the target, so whole copies and then the list's tail
            // are put in front to shift the stop item up. With 4 items, stop 0 and target 10, two
            // copies plus the last 2 items go first, placing the stop item at index 10.
            if (_stopPosition < stopItemsFirstPosition)
            {
                var stopItems = _reelItemsOriginal.ToList();
                var add = stopItemsFirstPosition - _stopPosition;
                while (add > stopItems.Count)
                {
                    finalReelItemsList.AddRange(stopItems);
                    add -= stopItems.Count;
                }

                var moved = stopItems.GetRange(stopItems.Count - add, add);
                finalReelItemsList.InsertRange(0, moved);
                finalReelItemsList.AddRange(stopItems);
            }

            if (_stopPosition == stopItemsFirstPosition)
            {
                finalReelItemsList.AddRange(_reelItemsOriginal);
            }

            _reelItemsCurrent = ToQueue(finalReelItemsList);

            // Restarts position counting so IsReachStopItems measures from the first item of the
            // rebuilt queue.
            _lastShownPosition = EmptyPosition;
        }

        private static Queue<string> ToQueue(IEnumerable<string> source)
        {
            return source.ToQueue();
        }
    }
}
