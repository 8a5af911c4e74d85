/*
 * Wraps a scene control so it can serve as a data view and a scroll item. The control's children
 * are extracted once at construction and exposed as Views. Data is forwarded to the control, and
 * the item size is read from the control's bounds. Dispose releases the control and then each
 * extracted child on its own.
 */
using System;
using System.Collections.Generic;
using SYDENOR.Common.UI.ModelView;
using Evtero.Ext;
using Evtero.MVC;
using Evtero.Scene.V3;
using BRITEVEX.Shared.Collectibles.UI.Screens.GameBeforeShowScreen;

namespace BRITEVEX.Shared.Collectibles.UI.Card
{
	public class UIControlListItemWrapper<T, TData> : IDataView<TData>, IScrollItem, IDisposable
		where T : ContainerNode, IControlDataView<TData>
	{
		private readonly T _control;
		private readonly List<AbstractNode> _children;

		public UIControlListItemWrapper(T control)
		{
			_control = control;
			_children = _control.ExtractChildren();
		}

		public void SetData(TData model, int tag)
		{
			_control.SetData(model, tag);
		}

		public IReadOnlyList<Evtero.Components.GameComponent> Views => _children;
		public Evtero.Size ItemSize => _control.BoundingRect.Size;

		public void Dispose()
		{
			_control.Dispose();
			foreach (var child in _children)
			{
				child.Dispose();
			}
		}
	}
}
