using System;

namespace Evtero.Ext
{
    public static class WeakReferenceExtensions
    {
        /// <summary>The target while it is alive, else null (the caller must check).</summary>
        public static T GetUnsafe<T>(this WeakReference<T> reference) where T : class
        {
            T target;
            return reference != null && reference.TryGetTarget(out target) ? target : null;
        }
    }
}
