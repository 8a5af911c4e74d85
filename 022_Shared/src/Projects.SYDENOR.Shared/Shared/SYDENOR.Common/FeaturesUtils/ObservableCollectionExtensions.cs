/*
 * Lets callers react to items being added to or removed from a read-only observable collection
 * through a disposable subscription. Each Subscribtion attaches its handler to CollectionChanged
 * when it is built and detaches on Dispose. Only Insert and Remove actions are forwarded, so
 * Replace, Move and Clear reach neither handler, and items dropped by Clear are never reported as
 * removed.
 */
using System;

namespace SYDENOR.Common
{
    public static class ObservableCollectionExtensions
    {
        public static IDisposable SubscribeAdd<T>(this IReadOnlyObservableCollection<T> collection, Action<T> onAddHandler)
        {
            // The handler stays attached until the returned object is disposed.
            return new Subscribtion<T>(collection, onAddHandler, null);
        }

        public static IDisposable SubscribeRemove<T>(this IReadOnlyObservableCollection<T> collection, Action<T> onRemoveHandler)
        {
            return new Subscribtion<T>(collection, null, onRemoveHandler);
        }

        private class Subscribtion<T> : IDisposable
        {
            private readonly IReadOnlyObservableCollection<T> _collection;
            private Action<T> _onAddHandler;
            private Action<T> _onRemoveHandler;

            public Subscribtion(IReadOnlyObservableCollection<T> collection, Action<T> onAddHandler, Action<T> onRemoveHandler)
            {
                _collection = collection;
                _onAddHandler = onAddHandler;
                _onRemoveHandler = onRemoveHandler;
                _collection.CollectionChanged += OnCollectionChanged;
            }

            public void Dispose()
            {
                _collection.CollectionChanged -= OnCollectionChanged;
                // The handlers are cleared as well, so a notification already being delivered when
                // Dispose runs skips them.
                _onAddHandler = null;
                _onRemoveHandler = null;
            }

            private void OnCollectionChanged(object collection, CollectionChangedEventArgs eventArgs)
            {
                switch (eventArgs.Action)
                {
                    case CollectionChangedActions.Insert:
                        if (_onAddHandler != null)
                        {
                            // Each element of NewItems reaches the handler separately;
                            // ObservableCollection's Insert args carry one item.
                            foreach (T newItem in eventArgs.NewItems)
                            {
                                _onAddHandler(newItem);
                            }
                        }

                        break;
                    case CollectionChangedActions.Remove:
                        if (_onRemoveHandler != null)
                        {
                            foreach (T oldItem in eventArgs.OldItems)
                            {
                                _onRemoveHandler(oldItem);
                            }
                        }

                        break;
                }
                
            }
        }
    }
}
