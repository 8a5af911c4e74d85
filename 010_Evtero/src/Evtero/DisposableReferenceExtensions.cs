using System;
using System.Runtime.CompilerServices;

namespace Evtero
{
    /// <summary>
    /// Reference counting for a disposable shared by several owners that keeps no count of its own (the game icon
    /// provider its factory hands out, the provider's stored images): each owner adds a reference, and Release
    /// disposes it when the last owner lets go. One that no owner added a reference to has a single owner, so its
    /// Release disposes it. Types with their own AddReference/Release (graphics resources) keep theirs.
    /// </summary>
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
                    if (--counter.Count > 0)
                        return;
                }
                References.Remove(disposable);
            }
            disposable.Dispose();
        }
    }
}
