using System;

namespace Evtero.Layouts
{
    /// <summary>
    /// Base of a layout's elements written apart from any node: a subclass gives the size it asks for
    /// (GetPrefferedSize, in fractional units; PrefferedSize rounds it up) and is told when the layout gives it a rect.
    /// </summary>
    public abstract class LayoutElement : ILayoutElement
    {
        private Rectangle _elementRect;

        public Size PrefferedSize
        {
            get
            {
                SizeF size;
                GetPrefferedSize(out size);
                return new Size((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height));
            }
        }

        public Rectangle ElementRect
        {
            get { return _elementRect; }
            set
            {
                _elementRect = value;
                OnElementRectChanged();
            }
        }

        protected abstract void GetPrefferedSize(out SizeF sizeF);

        protected abstract void OnElementRectChanged();
    }
}
