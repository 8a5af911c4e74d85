/*
 * Adds reference counting to any IDisposable through a ConditionalWeakTable, so the counts don't
 * keep objects alive. AddReference raises the count; Release lowers it and disposes once it
 * reaches zero.
 */
using System;
using System.Runtime.CompilerServices;

namespace Evtero
{
    public static class DisposableReferenceExtensions
    {
        private sealed class Counter
        {
            public int Count;
        }

        private static readonly ConditionalWeakTable<IDisposable, Counter> References = new ConditionalWeakTable<IDisposable, Counter>();

        public static void AddReference(this IDisposable disposable)
        {
            var counter = References.GetOrCreateValue(disposable);
            lock (counter)
                counter.Count++;
        }

        public static void Release(this IDisposable disposable)
        {
            Counter counter;
            if (References.TryGetValue(disposable, out counter))
            {
                lock (counter)
                {
                    // Example: two AddReference calls and then two Release calls go 2→1 (return),
                    // then 1→0, which drops the entry and disposes.
                    if (--counter.Count > 0)
                        return;
                }
                References.Remove(disposable);
            }
            // An object never passed to AddReference is disposed on its first Release.
            disposable.Dispose();
        }
    }
}
