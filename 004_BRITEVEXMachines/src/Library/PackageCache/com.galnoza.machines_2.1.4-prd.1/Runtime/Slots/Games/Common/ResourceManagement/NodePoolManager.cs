/*
 * Hands out a fixed set of scene nodes in order. GetAvailableItem moves the next free node to the
 * used queue and throws when none remain. ReleasePool puts every used node back at the front of
 * the free queue. Nodes are never created or destroyed here. Dispose only empties and drops the
 * queues, after which every method throws, Dispose included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement {
	public class NodePoolManager : IDisposable {
		private Queue<AbstractNode> _usedItems;
		private Queue<AbstractNode> _availableItems;
		private bool _isDisposed;

		public NodePoolManager(List<AbstractNode> items) {
			_availableItems = new Queue<AbstractNode>(items);
			_usedItems = new Queue<AbstractNode>(items.Count);
		}

		public AbstractNode GetAvailableItem() {
			if (_isDisposed) {
				throw new InvalidOperationException("Pool Managed is disposed.");	
			}
			
			AbstractNode item;

			if (_availableItems.Count > 0) {
				item = _availableItems.Dequeue();
				_usedItems.Enqueue(item);
			} else {
				throw new InvalidOperationException("There are no available items in a pool manager.");
			}

			return item;
		}

		public void ReleasePool() {
			if (_isDisposed) {
				throw new InvalidOperationException("Pool Managed is disposed.");	
			}
			
			// Rebuilds the free queue with used nodes first, in the order taken, then the
			// untouched ones. For example, with A, B and C pooled and A and B taken, the queue is
			// C before the call and A, B, C after it.
			var remainingItems = _availableItems.ToList();
			_availableItems.Clear();

			foreach (var node in _usedItems) {
				_availableItems.Enqueue(node);
			}

			foreach (var node in remainingItems) {
				_availableItems.Enqueue(node);
			}

			_usedItems.Clear();
		}

		public List<AbstractNode> GetUsedItems() {
			if (_isDisposed) {
				throw new InvalidOperationException("Pool Managed is disposed.");	
			}
			
			return _usedItems.ToList();
		}

		public void Dispose() {
			if (_isDisposed) {
				throw new InvalidOperationException("Pool Managed is disposed.");	
			}
			
			_availableItems.Clear();
			_usedItems.Clear();
			_availableItems = null;
			_usedItems = null;
			_isDisposed = true;
		}
	}
}
