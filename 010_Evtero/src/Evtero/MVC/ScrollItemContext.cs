/*
 * Pairs a scroll item with the model index it shows and the item type used to recycle it, plus a
 * draw order pushed to the item's views.
 */
using System;

namespace Evtero.MVC
{
    public class ScrollItemContext
    {
        public ScrollItemContext(Index index, IScrollItem scrollItem, Type type)
        {
            Index = index;
            ScrollItem = scrollItem;
            Type = type;
        }

        /// <summary>
        /// Settable only within this assembly, which is how DataViewBinding retargets a recycled
        /// context to a new index.
        /// </summary>
        public Index Index { get; internal set; }

        public IScrollItem ScrollItem { get; private set; }

        public Type Type { get; private set; }

        public int Order { get; private set; }

        /// <summary>
        /// Stores the order even without an item, but only pushes it to the views when an item
        /// exists.
        /// </summary>
        public void SetOrder(int order)
        {
            Order = order;
            if (ScrollItem == null)
                return;
            foreach (var view in ScrollItem.Views)
                view.UpdateOrder = order;
        }
    }
}
