/*
 * Shares one UI control among several users. Create builds it through the UI factory and runs the
 * optional create callback, and AddRef and Release count the users. When Release brings the count
 * to zero, or Dispose is called, the optional remove callback runs, and then the control is
 * disposed and cleared. AddRef and Release throw if no control exists, and Create does nothing
 * while one exists.
 */
using System;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement {
	public class UiControlRefManager<T> : IDisposable where T : UIControlV3 {
		private readonly MachinesUIFactory _uiFactory;
		private readonly Action<T> _createAction;
		private readonly Action<T> _removeAction;

		private ulong _references;

		private T _instance;
		
		public T Instance => _instance;

		public UiControlRefManager(MachinesUIFactory uiFactory,
			Action<T> createAction = null,
			Action<T> removeAction = null) {

			_uiFactory = uiFactory;
			_createAction = createAction;
			_removeAction = removeAction;
		}

		public void Create() {
			if (_instance != null)
				return;

			_instance = _uiFactory.CreateAndInitialize<T>();
			// The callback sees the control only after the factory has created and initialized it.
			_createAction?.Invoke(_instance);
		}

		public void AddRef() {
			if (_instance == null) {
				throw new InvalidOperationException("Instance is not created. Please, call Create method first.");
			}

			_references++;
		}

		public void Release() {
			if (_instance == null) {
				throw new InvalidOperationException("Instance is not created. Please, call Create method first.");
			}

			_references--;

			if (_references == 0) {
				Remove();
			}
		}

		public void Dispose() {
			if (_instance != null) {
				_references = 0;
				Remove();
			}
		}

		private void Remove() {
			if (_instance == null) {
				throw new InvalidOperationException("Instance is not created. Please, call Create method first.");
			}

			_removeAction?.Invoke(_instance);
			_instance.Dispose();
			_instance = null;
		}
	}
}
