/*
 * Returns the target of a weak reference, or null when the reference itself is null or its target
 * has been collected.
 */
using System;

namespace Evtero.Ext
{
    public static class WeakReferenceExtensions
    {
        public static T GetUnsafe<T>(this WeakReference<T> reference) where T : class
        {
            T target;
            return reference != null && reference.TryGetTarget(out target) ? target : null;
        }
    }
}
