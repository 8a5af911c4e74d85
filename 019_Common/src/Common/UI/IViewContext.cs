/*
 * Defines a context tied to a scene object View that shows popups modally or non-modally, can be
 * locked asynchronously and can create child contexts. ScreenConstructor is a separate set of
 * combinable options.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Scene;

namespace SYDENOR.Common.UI
{
	public interface IViewContext : IDisposable
	{
		SceneObject View { get; }
		CancellationToken DisposeToken { get; }
		Task<OperationResult<T>> ShowModal<T>(Popup<T> popup, CancellationToken cancellationToken, IShowingBehaviour showingBehaviour = null);
		Task<OperationResult<T>> Show<T>(Popup<T> popup, CancellationToken cancellationToken, IShowingBehaviour showingBehaviour = null);
		Task<IViewContext> Lock(CancellationToken cancellationToken = default(CancellationToken));
		IViewContext CreateChild(CancellationToken cancellationToken = default(CancellationToken));
	}

	/// <summary>
	/// Flags attribute: the values are bit masks meant to be combined with the | operator.
	/// </summary>
	[Flags]
	public enum ScreenConstructor
	{
		None = 0,
		SelfCreatedCM = 1 << 0,
		SharedCM = 1 << 1,
		/// <summary>
		/// Both is the union of the two flags, value 1 | 2 = 3.
		/// </summary>
		Both = SelfCreatedCM | SharedCM
}
}
