/*
 * Creates a popup while holding the view context's lock and shows it modally, disposing the popup
 * afterwards.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

using Evtero;
using Evtero.Scene;
using Evtero.Ext;
using SYDENOR.Common.UI.ViewContext;
using Evtero.Events;

namespace SYDENOR.Common.UI
{
	public static partial class ViewContextExtensions
	{
		public static async Task<OperationResult<T>> CreateAndShowPopup<T>(
			this IViewContext viewContext, 
			Func<Popup<T>> func,
			CancellationToken stopToken, 
			IShowingBehaviour showingBehaviour = null)
		{
			if (stopToken.IsCancellationRequested)
				return new OperationResult<T>();
			
			using (var vc = await viewContext.Lock())
			{
				// The token is checked again because cancellation may arrive while waiting for the
				// lock.
				if (stopToken.IsCancellationRequested)
					return new OperationResult<T>();
				
				Popup<T> popup;
				try
				{
					popup = await TaskUtils.Run(func);
				}
				catch
				{
					// A creation failure becomes an empty result only if cancellation was
					// requested; otherwise it is rethrown.
					if (stopToken.IsCancellationRequested)
						return new OperationResult <T> ();
					
					throw;
				}

				using (popup)
				{
					// With no behaviour supplied, the popup is simply added as a child while
					// shown.
					return await vc.ShowModal <T> (popup, stopToken, showingBehaviour ?? new NullShowingBeahaviour ());
				}
			}
		}
	}
}
