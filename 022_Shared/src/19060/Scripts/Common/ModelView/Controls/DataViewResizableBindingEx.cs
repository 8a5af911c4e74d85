/*
 * Extends the data view binding so that items able to change size report it. Each newly created
 * resizable item gets OnChangeContentSize subscribed to its SizeChanged event. On disposal, every
 * cached item is unsubscribed where applicable and then disposed.
 */
namespace SYDENOR.Common.UI.ModelView
{
    using System;
    using Evtero.MVC;

    public class DataViewResizableBindingEx : DataViewBindingEx
    {
        protected override IScrollItem CreateItemByType(Type type)
        {
            var result = base.CreateItemByType(type);

            var item = result as IScrollResizableItem;
            if (item != null)
            {
                // Subscribing at creation pairs with the unsubscribe in Dispose for items still
                // held in Cache.
                item.SizeChanged += OnChangeContentSize;
            }

            return result;
        }

        protected override void Dispose(bool disposing)
        {
            // When disposing is false, nothing is unsubscribed or disposed.
            if (disposing)
            {
                foreach (var itemsCatche in Cache.Values)
                {
                    foreach (var item in itemsCatche)
                    {
                        var resizableItem = item as IScrollResizableItem;
                        if (resizableItem != null)
                        {
                            resizableItem.SizeChanged -= OnChangeContentSize;
                        }

                        item.Dispose();
                    }
                }
            }
        }
    }
}
