/*
 * Adds DisposeIfNotNull to IDisposable by forwarding to the library's implementation.
 */
using System;
using Evtero.Ext;

namespace Seahawk.SDK.Extensions.Systems
{
    public static class DisposableExtensions
    {
        public static void DisposeIfNotNull(this IDisposable disposable)
        {
            TypeExtensions.DisposeIfNotNull(disposable);
        }
    }
}
