/*
 * Maps data types to view types and view types to factories, so a scroll list can build and fill a
 * view for any bound data object. Both Bind and RegisterViewFactory must be called for a pair
 * before Resolve can succeed. Repeated registrations for the same key are ignored, because TryAdd
 * keeps the first.
 */
using System;
using System.Collections.Concurrent;
using Evtero.Scene.V3;

namespace SYDENOR.Common.UI.ContentScroll
{
    public class ContentScrollBinding : IContentScrollBinding
    {
        private readonly ConcurrentDictionary<Type, Type> _dataTypeToViewType = 
            new ConcurrentDictionary<Type, Type>();
        
        private readonly ConcurrentDictionary<Type, Func<IContentScrollElement>> _viewFactory = 
            new ConcurrentDictionary<Type, Func<IContentScrollElement>>();
        
        private readonly ConcurrentDictionary<Type, Action<IContentScrollElement, object>> _dataViewBinding = 
            new ConcurrentDictionary<Type, Action<IContentScrollElement, object>>();

        public void Bind<TDataType, TViewType>()
            where TViewType : IContentScrollView<TDataType>
        {
            var dataType = typeof(TDataType);
            var viewType = typeof(TViewType);
            _dataTypeToViewType.TryAdd(dataType, viewType);
            _dataViewBinding.TryAdd(dataType, (view, data) => ((TViewType) view).SetData((TDataType) data));
        }

        public void RegisterViewFactory<TView>(Func<TView> factory) where TView : IContentScrollElement
        {
            var viewType = typeof(TView);
            _viewFactory.TryAdd(viewType, () => factory());
        }

        /// <summary>
        /// Lookup uses the exact runtime type. Data of an unbound type, including a subclass of a
        /// bound type, is silently skipped.
        /// </summary>
        public void SetData(IContentScrollElement so, object data)
        {
            var dataType = data.GetType();
            if (_dataViewBinding.TryGetValue(dataType, out var binding))
            {
                binding(so, data);
            }
        }

        public IContentScrollElement Resolve(Type dataType)
        {
            // Throws KeyNotFoundException when the data type was never bound or its view type has
            // no registered factory.
            var viewType = _dataTypeToViewType[dataType];
            var view = _viewFactory[viewType]();
            view.ViewItem.Initialize();
            return view;
        }
    }
}
