using System;
using Evtero;



namespace SYDENOR.Common.UI
{
    /// <summary>
    /// A convenience class that provides a single static method for optionally applying a 'using' statement.
    /// </summary>
    public class Using
    {
        #region Methods

        public static IDisposable Conditional(bool condition, Func<IDisposable> disposableFactory)
        {
            // If the condition is true, create a disposable object and return it.
            if (condition) return disposableFactory();
            
            // Otherwise, return a no-op object.
            return new DisposableSource(() => { });
        }

        #endregion
    }
}
