/*
 * A data-view binding driven by type tables. Bind maps a data type to a view type and a setter,
 * and RegisterViewFactory maps that view type to a constructor. The overrides chain these as data
 * type, then view type, then new item, then SetData. SizeHint measures one item per data type and
 * caches the size.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.MVC;
using Index = Evtero.MVC.Index;

namespace SYDENOR.Common.UI.ModelView
{
	public class DataViewBindingEx : DataViewBinding
	{
		private readonly Dictionary<Type, Type> _dataTypeToViewType = new Dictionary<Type, Type>();
		private readonly Dictionary<Type, Func<IScrollItem>> _viewFactory = new Dictionary<Type, Func<IScrollItem>>();
		private readonly Dictionary<Type, Action<IScrollItem, object, int>> _dataViewBinding = new Dictionary<Type, Action<IScrollItem, object, int>>();
		private readonly Dictionary<Type, Size> _sizeHints = new Dictionary<Type, Size>();

		public void Bind<TDataType, TViewType>() where TViewType : IDataView<TDataType>
		{
			var dataType = typeof(TDataType);
			var viewType = typeof(TViewType);
			// Dictionary.Add throws ArgumentException if this data type is already bound;
			// registering a factory twice for the same view type throws the same way.
			_dataTypeToViewType.Add(dataType, viewType);

			_dataViewBinding.Add(dataType, (view, o, tag) => ((TViewType)view).SetData((TDataType)o, tag));
		}

		public void RegisterViewFactory<TViewType>(Func<TViewType> viewFactoryFunc) where TViewType : IScrollItem
		{
			var viewType = typeof(TViewType);
			_viewFactory.Add(viewType, () => viewFactoryFunc());
		}

		public void PreCacheItem<TViewType>(int count) where TViewType : IScrollItem
		{
			var viewType = typeof(TViewType);
			for (var i = 0; i < count; i++)
			{
				var item = CreateItemByType(viewType);
				// Stops early, caching nothing more, when no factory is registered for the view
				// type.
				if (item == null)
					return;
				CacheItemContext(new ScrollItemContext(null, item, viewType));
			}
		}

		protected override Type DataTypeToItemType(Type type, Index index)
		{
			if (type != null && _dataTypeToViewType.TryGetValue(type, out var viewType))
			{
				return viewType;
			}
			return null;
		}

		protected override IScrollItem CreateItemByType(Type type)
		{
			if (_viewFactory.TryGetValue(type, out var ctor))
			{
				var item = ctor();
				return item;
			}
			return null;
		}

		protected override void SetDataInternal(IScrollItem so, Index index, object data, int role)
		{
			// The lookup uses the exact runtime type, so a subclass of a bound type gets no data
			// set. data must be non-null, since GetType is called on it.
			var dataType = data.GetType();
			if (_dataViewBinding.TryGetValue(dataType, out var binding))
			{
				binding(so, data, role);
			}
		}

		public override Size SizeHint(Index index, Type dataType)
		{
			if (dataType == null) return Size.Empty;
			if (_sizeHints.TryGetValue(dataType, out var size))
				return size;

			// The item created for measuring is passed to CacheItemContext, so it can be reused
			// later instead of being discarded.
			var createdContext = CreateContextByType(DataTypeToItemType(dataType, index), index);
			size = createdContext.ScrollItem.ItemSize;
			_sizeHints[dataType] = size;
			CacheItemContext(createdContext);
			return size;
		}
	}
}
