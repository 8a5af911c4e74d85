/*
 * Exposes a SizeChanged event and an OnSizeChanged method; both take a scroll item and a size.
 */
using Evtero;
using Evtero.MVC;
using System;

namespace SYDENOR.Common.UI.ModelView
{
    public interface IScrollResizableItem
    {
        event Action<IScrollItem, Size> SizeChanged;

        void OnSizeChanged(IScrollItem item, Size size);
    }
}
