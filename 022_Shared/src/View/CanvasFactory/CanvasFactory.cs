/*
 * Creates scene container nodes keyed by draw order and caches them, so each draw order maps to
 * one container until Dispose clears the cache.
 */
using System;
using System.Collections.Generic;
using Evtero.Scene.V3;

namespace SYDENOR.Common.View.CanvasFactory
{
	public class CanvasFactory : ICanvasCreator, ICanvasFactory
	{
        private readonly Dictionary<int, ContainerNode> _canvases = new Dictionary<int, ContainerNode>();

        public ContainerNode CreateWithParent(ContainerNode parent, Evtero.Game game, CanvasInitializationInfo info, Action<ContainerNode> addChildAction = null)
		{
			// A repeated draw order returns the cached container even when the parent, Id or add
			// action differ. In that case the new parent is not touched.
			if (_canvases.ContainsKey(info.DrawOrder))
			{
				return _canvases[info.DrawOrder];
			}

			var container = new ContainerNode(game) {DrawOrder = info.DrawOrder, Id = info.Id};

			// The optional action lets the caller attach the container itself instead of adding it
			// to parent.
			if (addChildAction == null)
			{
				parent.AddChild(container);
			}
			else
			{
				addChildAction(container);
			}

			_canvases.Add(info.DrawOrder, container);

			return container;
		}

        public ContainerNode ResolveContainer(int drawOrder)
		{
			return _canvases.ContainsKey(drawOrder) ? _canvases[drawOrder] : null;
		}

		public void Dispose()
		{
            // Only the cache is emptied, and containers already attached stay in their parents.
            _canvases.Clear();
		}
	}
}
