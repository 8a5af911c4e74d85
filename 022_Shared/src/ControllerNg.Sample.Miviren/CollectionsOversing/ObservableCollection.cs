/*
 * Extends Collection<T> so that every change made through its protected hooks raises
 * CollectionChanged after the change is applied. Insert, remove, set and clear each check
 * reentrancy first, capture the affected item, call the base hook, and then raise the event with
 * args built from that item and index. _monitor counts notifications in progress and the scopes
 * opened by BlockReentrancy. While it is above zero, a mutation throws only if more than one
 * handler is attached. The read-only interface members forward to the typed members, casting
 * object arguments to T.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace SYDENOR.Common
{
    public class ObservableCollection<T> : Collection<T>, IReadOnlyObservableCollection<T>
    {
        private int _monitor;

        public event Action<object, CollectionChangedEventArgs> CollectionChanged;

        T IReadOnlyObservableCollection<T>.this[int index]
        {
            get { return this[index]; }
        }

        public ObservableCollection()
        {
        }

        public ObservableCollection(IEnumerable<T> collection)
        {
            if (collection == null) throw new ArgumentNullException("collection");

            // Items are added straight to the inner list, so building from a sequence raises no
            // events.
            CopyFrom(collection);
        }

        public void Move(int oldIndex, int newIndex)
        {
            MoveItem(oldIndex, newIndex);
        }

        protected override void ClearItems()
        {
            CheckReentrancy();
            base.ClearItems();
            ReiseCollectionChanged(CollectionChangedEventArgs.Clear());
        }

        protected override void RemoveItem(int index)
        {
            CheckReentrancy();
            // The item is read before removal, because afterwards the index refers to its
            // neighbour.
            var removedItem = this[index];

            base.RemoveItem(index);

            ReiseCollectionChanged(CollectionChangedEventArgs.Remove(index, removedItem));
        }

        protected override void InsertItem(int index, T item)
        {
            CheckReentrancy();
            base.InsertItem(index, item);

            ReiseCollectionChanged(CollectionChangedEventArgs.Insert(index, item));
        }

        protected override void SetItem(int index, T item)
        {
            CheckReentrancy();
            // The old value is captured before the overwrite so the Replace args can carry both
            // values.
            T originalItem = this[index];
            base.SetItem(index, item);
            
            ReiseCollectionChanged(CollectionChangedEventArgs.Replace(index, item, originalItem));
        }

        protected virtual void MoveItem(int oldIndex, int newIndex)
        {
            CheckReentrancy();

            var removedItem = this[oldIndex];

            // The base hooks are used instead of the overrides, so a move raises one Move event
            // rather than a Remove plus an Insert. newIndex applies after the removal: for [a, b,
            // c], Move(0, 2) gives [b, c] and then [b, c, a].
            base.RemoveItem(oldIndex);
            base.InsertItem(newIndex, removedItem);

            ReiseCollectionChanged(CollectionChangedEventArgs.Move(oldIndex, newIndex, removedItem));
        }

        protected virtual void ReiseCollectionChanged(CollectionChangedEventArgs e)
        {
            // With no subscribers nothing is raised and _monitor stays untouched.
            if (CollectionChanged == null) return;

            // The counter is raised for the duration of the handlers, so a handler that mutates
            // the collection goes through CheckReentrancy with _monitor above zero.
            _monitor++;
            CollectionChanged(this, e);
            _monitor--;
        }

        protected IDisposable BlockReentrancy()
        {
            // The increment is paired with a decrement wrapped in the returned DisposeAction, so
            // the guard lasts as long as the caller's scope.
            _monitor++;
            return new DisposeAction(() => _monitor--);
        }

        protected void CheckReentrancy()
        {
            if (_monitor > 0)
            {
                // A lone handler may change the collection from inside its own callback; with two
                // or more attached, the same change throws.
                if (CollectionChanged != null && CollectionChanged.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException();
                }
            }
        }

        private void CopyFrom(IEnumerable<T> collection)
        {
            if (collection == null || Items == null)
                return;

            foreach (T item in collection)
            {
                Items.Add(item);
            }
        }

        object IReadOnlyObservableCollection.this[int index]
        {
            get { return this[index]; }
        }

        int IReadOnlyObservableCollection.IndexOf(object item)
        {
            // An argument that isn't a T fails the cast and throws instead of returning -1.
            return IndexOf((T)item);
        }

        bool IReadOnlyObservableCollection.Contains(object item)
        {
            return Contains((T)item);
        }

        void IReadOnlyObservableCollection.CopyTo(object[] array, int arrayIndex)
        {
            // Copies Count elements starting at arrayIndex, so the array needs room up to
            // arrayIndex + Count.
            for (int i = 0; i < Count; i++)
            {
                array[arrayIndex + i] = this[i];
            }
        }
    }
}
