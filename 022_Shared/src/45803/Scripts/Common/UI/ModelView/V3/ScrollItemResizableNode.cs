/*
 * Scroll item that can report size changes through its SizeChanged event. OnSizeChanged raises
 * that event with whatever item and size it is given. DataViewResizableBindingEx subscribes to the
 * event when it creates such an item.
 */
namespace SYDENOR.Common.UI.ModelView
{
    using System;
    using Evtero;
    using Evtero.Content;
    using Evtero.MVC;
    using Evtero.Scene.V3;
    using SYDENOR.Common.UI.ModelView.V3;

    public class ScrollItemResizableNode : ScrollItemNode, IScrollResizableItem
    {
        /// <summary>
        /// The empty default handler lets SizeChanged be raised without a null check when nothing
        /// is subscribed.
        /// </summary>
        public event Action<IScrollItem, Size> SizeChanged = (a, b) => { };

        public ScrollItemResizableNode(AbstractNode node, IHierarchicContentManager contentManager) : base(node, contentManager) { }

        public void OnSizeChanged(IScrollItem item, Size size) { SizeChanged(item, size); }
    }
}
