/*
 * Shows a child by attaching it to the view and returns a disposable that detaches it again.
 */
using System;
using Evtero.Scene;

namespace SYDENOR.Common.UI.ViewContext
{
	public class NullShowingBeahaviour : IShowingBehaviour
	{
		#region IShowingBehaviour implementation

		public IDisposable Show (SceneObject view, SceneObject child)
		{
			view.AddChild (child);

			return new DisposableSource(()=>view.RemoveChild(child));
		}

		#endregion
	}
}
