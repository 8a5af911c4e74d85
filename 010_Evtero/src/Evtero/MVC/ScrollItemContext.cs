using System;

namespace Evtero.MVC
{
    /// <summary>An item made for a cell: the cell, the item, the item's type (for reuse) and its draw order.</summary>
    public class ScrollItemContext
    {
        public ScrollItemContext(Index index, IScrollItem scrollItem, Type type)
        {
            Index = index;
            ScrollItem = scrollItem;
            Type = type;
        }

        public Index Index { get; internal set; }

        public IScrollItem ScrollItem { get; private set; }

        public Type Type { get; private set; }

        public int Order { get; private set; }

        /// <summary>Puts the item's views at the draw order.</summary>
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
