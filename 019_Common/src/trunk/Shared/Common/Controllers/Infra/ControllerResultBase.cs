/*
 * Result objects that point back to the controller that produced them without keeping it alive.
 */
using System;
using Evtero;
using Evtero.Ext;

namespace SYDENOR.Common.Controllers.Infra
{
	public abstract class ControllerResultBase
	{
		protected ControllerResultBase(ControllerBase controller)
		{
			// A weak reference lets the controller be collected even while its result is still
			// held.
			_weakReference = new WeakReference<ControllerBase>(controller);
		}

		public ControllerBase Controller
		{
			get { return _weakReference.GetUnsafe(); }
		}

		private readonly WeakReference<ControllerBase> _weakReference;
	}
}
