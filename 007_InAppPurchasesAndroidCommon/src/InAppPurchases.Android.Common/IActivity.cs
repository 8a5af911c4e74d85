using System;
using Android.App;
using Android.Content;

namespace InAppPurchases.Android.Common
{
    public interface IActivity
    {
        /// <summary>
        /// Occurs when activity results back.
        /// <para>The event handler receives three arguments:</para>
        /// <para>RequestCode = The request code that was given to Android when starting the activity for a result.</para>
        /// <para>ResultCode = The result code that was received from Android.</para>
        /// <para>Data = The (optional) data that Android returned.</para>
        /// </summary>
        event Action<int, Result, Intent> Resulted;

        /// <summary>
        /// Access the native Activity object.
        /// </summary>
        Activity Activity { get; }
    }
}
