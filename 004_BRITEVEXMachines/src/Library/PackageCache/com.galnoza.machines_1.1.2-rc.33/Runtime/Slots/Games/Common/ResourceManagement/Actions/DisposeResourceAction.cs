/*
 * Releases a resource by disposing its reference outright instead of taking off one reference.
 * Before unloading, the instance is removed from its parent with delete mode, if it has one.
 * Disposing the reference then zeroes its count and hands the instance to its source for removal.
 */
using System;
using Evtero.Components;
using Evtero.Diagnostics;
using Evtero.Runtime.Logging;
using Evtero.Scene.V3;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Common.ResourceManagement_new.Actions {
	/// <summary>
	/// Action provides release of given resource, that was previously created with corresponding Create Action.
	/// </summary>
	public class DisposeResourceAction : ReleaseResourceActionBase {
		public DisposeResourceAction(ResourceReference resourceReference) 
			: base(nameof(DisposeResourceAction), resourceReference) { }

		protected override void DoUnload() {
			ResourceReference.Dispose();
		}

		protected override void RunBeforeUnloadAction() {
			if (ResourceReference.Instance != null && ResourceReference.Instance.Parent != null) {
				ResourceReference.Instance.Parent.RemoveChild(ResourceReference.Instance, ComponentRemoveMode.Delete);
			}
		}
	}
}
