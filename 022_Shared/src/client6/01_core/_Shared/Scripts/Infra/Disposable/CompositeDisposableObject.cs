using System;
using BRITEVEX.Shared.Dev.Infrastructure.CodeContracts;
using BRITEVEX.Shared.Dev.Infrastructure.Common;

namespace BRITEVEX.Shared.Dev.Infrastructure.Disposable
{
	/// <summary>
	/// Disposes every held item in append order the first time Dispose is called, and ignores later
	/// calls. Clear empties the list without disposing anything.
	/// </summary>
	public class CompositeDisposableObject: UniqueRemoveableComposition<IDisposable>, IDisposable
	{
		private bool _disposed;
		
		public CompositeDisposableObject()
		{
			_disposed = false;
		}
		
		public void Dispose()
		{
			if (!_disposed)
			{
				foreach (var disposable in Composite)
				{
					// A null item stops the loop with a CodeContractException, so items after it
					// are not disposed and the object stays marked as not disposed.
					CodeContract.NotNull(disposable, "disposable");
					disposable.Dispose();
				}

			    _disposed = true;
			}
		}

		public void Clear()
        {
            ClearComposite();
        }
	}
}
