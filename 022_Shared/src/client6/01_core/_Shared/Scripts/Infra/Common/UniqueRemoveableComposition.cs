/*
 * Keeps a list of items without duplicates, compared by default equality. Append throws when an
 * equal item is already present. Remove drops the first equal item and does nothing if there is
 * none. Subclasses read the items through Composite and can empty the list.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Dev.Infrastructure.Common
{
	public class UniqueRemoveableComposition<T> : IAppendable<T>, IRemoveable<T>
	{
		private readonly List<T> _composite;

		protected IEnumerable<T> Composite 
        {
            get { return _composite; }
        }
		
		public UniqueRemoveableComposition()
		{
			_composite = new List<T>();
		}

		public void Append(T item)
		{
			if (_composite.Contains(item))
			{
				throw new InvalidOperationException("Adding duplicates is not allowed for UniqueReversibleComposition!");
			}
			
			_composite.Add(item);
		}

		public void Remove(T item)
		{
			_composite.Remove(item);
		}

		public bool Contains(T item)
		{
			return _composite.Contains(item);
		}

		protected void ClearComposite()
        {
            _composite.Clear();
        }
	}
}
