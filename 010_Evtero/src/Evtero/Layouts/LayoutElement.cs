/*
 * Base layout element that turns a subclass's float preferred size into an integer Size and
 * notifies the subclass whenever its rectangle is assigned.
 */
using System;

namespace Evtero.Layouts
{
    public abstract class LayoutElement : ILayoutElement
    {
        private Rectangle _elementRect;

        public Size PrefferedSize
        {
            get
            {
                SizeF size;
                GetPrefferedSize(out size);
                // Rounds each dimension up so the element is never sized below its needs, e.g.
                // 10.2 by 3.0 becomes 11 by 3.
                return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
            }
        }

        public Rectangle ElementRect
        {
            get { return _elementRect; }
            set
            {
                _elementRect = value;
                // Runs on every assignment, even when the new rectangle equals the old one.
                OnElementRectChanged();
            }
        }

        protected abstract void GetPrefferedSize(out SizeF sizeF);

        protected abstract void OnElementRectChanged();
    }
}
