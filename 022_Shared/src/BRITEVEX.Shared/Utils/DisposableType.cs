/*
 * Base class that gives subclasses a token which is cancelled on Dispose, so their async work can
 * observe disposal. Repeated Dispose calls do nothing.
 */
using System;
using System.Threading;

namespace SYDENOR.Common.Utils
{
	public class DisposableType : IDisposable
	{
		private readonly CancellationTokenSource _disposeCts = new CancellationTokenSource();

		/// <summary>
		/// The token is cached in the constructor, so DisposeToken stays readable after the source
		/// is disposed, where reading the source's Token would throw.
		/// </summary>
		private readonly CancellationToken _disposeToken;

		protected CancellationToken DisposeToken => _disposeToken;

		private bool _disposed;

		protected DisposableType()
		{
			_disposeToken = _disposeCts.Token;
		}

		public virtual void Dispose()
		{
			if (!_disposed)
			{
				_disposed = true;
				_disposeCts.Cancel();
				_disposeCts.Dispose();
			}
		}
	}
}
