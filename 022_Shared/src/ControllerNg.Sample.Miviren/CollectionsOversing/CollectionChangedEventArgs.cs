/*
 * Describes one change to an observable collection as event data. The static factories are the
 * only way to build one: the private constructor sets both starting indexes to -1, then
 * InitializeInsert fills the new side, InitializeRemove fills the old side, or both run. Each
 * initializer also sets Action to its own value, so Replace and Move overwrite Action after both
 * have run. Clear fills neither side, leaving both item lists null and both indexes at -1.
 */
using System;
using System.Collections;

namespace SYDENOR.Common
{

    public class CollectionChangedEventArgs : EventArgs
    {
        public CollectionChangedActions Action { get; private set; }
        public IList NewItems { get; private set; }
        public IList OldItems { get; private set; }

        public int NewStartingIndex { get; private set; }
        public int OldStartingIndex { get; private set; }

        /// <summary>
        /// -1 marks a side with no position, such as the old side of an Insert or both sides of a
        /// Clear.
        /// </summary>
        private CollectionChangedEventArgs()
        {
            NewStartingIndex = -1;
            OldStartingIndex = -1;
        }

        private void InitializeInsert(int index, object item)
        {
            Action = CollectionChangedActions.Insert;
            // A null item gives a null NewItems rather than a one-element list holding null.
            NewItems = item == null ? null : new object[] { item };
            NewStartingIndex = index;
        }

        private void InitializeRemove(int index, object item)
        {
            Action = CollectionChangedActions.Remove;
            OldItems = item == null ? null : new object[] { item };
            OldStartingIndex = index;
        }

        public static CollectionChangedEventArgs Clear()
        {
            return new CollectionChangedEventArgs()
            {
                Action = CollectionChangedActions.Clear,
            };
        }

        public static CollectionChangedEventArgs Insert(int index, object item)
        {
            var eventArgs = new CollectionChangedEventArgs();
            eventArgs.InitializeInsert(index, item);

            return eventArgs;
        }

        public static CollectionChangedEventArgs Remove(int index, object item)
        {
            var eventArgs = new CollectionChangedEventArgs();
            eventArgs.InitializeRemove(index, item);

            return eventArgs;
        }

        public static CollectionChangedEventArgs Replace(int index, object newItem, object oldItem)
        {
            var eventArgs = new CollectionChangedEventArgs();
            eventArgs.InitializeRemove(index, oldItem);
            eventArgs.InitializeInsert(index, newItem);
            // This assignment has to come last, because InitializeInsert just set Action to
            // Insert.
            eventArgs.Action = CollectionChangedActions.Replace;

            return eventArgs;
        }

        /// <summary>
        /// The same item goes on both sides, so Move(0, 3, x) gives OldItems and NewItems both
        /// holding x, with OldStartingIndex 0 and NewStartingIndex 3.
        /// </summary>
        public static CollectionChangedEventArgs Move(int oldIndex, int newIndex, object item)
        {
            var eventArgs = new CollectionChangedEventArgs();
            eventArgs.InitializeRemove(oldIndex, item);
            eventArgs.InitializeInsert(newIndex, item);
            eventArgs.Action = CollectionChangedActions.Move;

            return eventArgs;
        }
    }
}
