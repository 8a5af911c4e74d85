using System;

namespace Evtero.MVC
{
    /// <summary>Makes, fills and reuses the items a view shows for the cells of a model.</summary>
    public interface IDataViewBinding : IDisposable
    {
        event Action<IScrollItem, Size> ItemSizeChanged;

        ScrollItemContext CreateItemContext(Index index, object data);

        void CacheItemContext(ScrollItemContext context);

        bool SetData(Index index, IScrollItem item, object data, int role = 0);

        Size SizeHint(Index index, Type dataType);

        /// <summary>Makes the binding ready for a new use: no items kept from an earlier one.</summary>
        void Initialize();

        /// <summary>Ends a use of the binding: the items it kept for reuse are disposed and dropped.</summary>
        void Deinitialize();
    }
}
