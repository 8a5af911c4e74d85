/*
 * Wraps a scene node that a resource source creates on demand, and counts its users. Retain
 * creates the node on first use and adds a reference. Release takes one off, and at zero it hands
 * the node back to the source for unloading and disposal and clears it, so the next Retain builds
 * a fresh one. Dispose removes the node whatever the count is. Failures inside the source are
 * rethrown wrapped in InvalidOperationException.
 */
using System;
using System.Linq;
using Evtero.Scene.V3;

namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new {
	public abstract class AbstractResourceSource {
		public string ScenePath { get; protected set; }

		public AbstractNode Create() {
			try {
				return CreateInstance();
			} catch (Exception e) {
				throw new InvalidOperationException("Can't create Resource Factory.", e);
			}
		}

		protected abstract AbstractNode CreateInstance();

		public void Remove(AbstractNode instance) {
			try {
				UnloadResources(instance);
				instance.Dispose();
			} catch (Exception e) {
				throw new InvalidOperationException("Can't remove Resource Factory.", e);
			}
		}

		protected abstract void UnloadResources(AbstractNode instance);
	}

	public class ResourceReference : IDisposable {
		private readonly AbstractResourceSource _resourceSource;
		private bool _isDisposed;
		public ControlNode _controlInstance;
		public AbstractNode _instance;

		public ResourceReference(AbstractResourceSource resourceSource) {
			_resourceSource = resourceSource;
		}

		public ControlNode ControlInstance {
			get => _controlInstance;
			set => _controlInstance = value;
		}

		public AbstractNode Instance {
			get => _instance;
			protected set => _instance = value;
		}

		public AbstractResourceSource ResourceSource => _resourceSource;

		public ulong References { get; private set; }

		public bool Create() {
			var isNewInstanceCreated = false;
			if (Instance == null) {
				Instance = _resourceSource.Create();
				// The created node must contain at least one ControlNode, or First throws.
				_controlInstance = Instance.FindByType<ControlNode>().First();
				// A new instance clears the disposed flag, so Dispose works again after a
				// re-create.
				_isDisposed = false;
				isNewInstanceCreated = true;
			}

			return isNewInstanceCreated;
		}

		public bool Retain() {
			var isInstanceCreated = Create();
			AddRef();
			return isInstanceCreated;
		}

		public void Release() {
			if (Instance == null) {
				throw new InvalidOperationException("Instance is not created. Please, call Create method first.");
			}

			RemoveRef();

			if (References == 0) {
				Remove();
			}
		}

		/// <summary>
		/// With no instance, Dispose only sets the flag; otherwise the count is zeroed so it
		/// matches the removed node.
		/// </summary>
		public void Dispose() {
			if (_isDisposed) {
				return;
			}

			if (Instance != null) {
				References = 0;
				Remove();
			}

			_isDisposed = true;
		}

		protected void AddRef() {
			References++;
		}

		protected void RemoveRef() {
			References--;
		}

		protected void Remove() {
			_resourceSource.Remove(Instance);
			Instance = null;
		}
	}
}
