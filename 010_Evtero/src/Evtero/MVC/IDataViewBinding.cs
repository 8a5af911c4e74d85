/*
 * Contract for binding model data to scroll items: creating, recycling and filling item contexts,
 * sizing hints and lifecycle calls, with role defaulting to 0.
 */
using System;

namespace Evtero.MVC
{
    public interface IDataViewBinding : IDisposable
    {
        event Action<IScrollItem, Size> ItemSizeChanged;

        ScrollItemContext CreateItemContext(Index index, object data);

        void CacheItemContext(ScrollItemContext context);

        bool SetData(Index index, IScrollItem item, object data, int role = 0);

        Size SizeHint(Index index, Type dataType);

        void Initialize();

        void Deinitialize();
    }
}
