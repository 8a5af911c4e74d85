/*
 * Manages one broadcast receiver's registration on a context. Register and Unregister are guarded
 * by a lock and a flag, so repeated calls are harmless and the receiver is never registered twice.
 * Dispose unregisters the receiver if needed, runs the optional callback, and then disposes the
 * receiver itself.
 */
using System;
using Android.Content;
using XLog;

namespace BRITEVEX.Android.Common.Utils
{
	public class BroadcastReceiverRegistration : IDisposable
	{
		private readonly Context _context;
		private readonly BroadcastReceiver _receiver;
		private readonly IntentFilter _filter;
		private readonly Action _disposeCallback;

		private bool _registered;
		private readonly object _syncRoot = new object();

		public BroadcastReceiverRegistration(Context context, BroadcastReceiver receiver, IntentFilter filter, Action disposeCallback = null)
		{
			_context = context;
			_receiver = receiver;
			_filter = filter;
			_disposeCallback = disposeCallback;
		}

		public void Register()
		{
			lock (_syncRoot)
			{
				if (!_registered)
				{
					_context.RegisterReceiver(_receiver, _filter);
					_registered = true;
				}
			}
		}

		public void Unregister()
		{
			lock (_syncRoot)
			{
				if (_registered)
				{
					_context.UnregisterReceiver(_receiver);
					_registered = false;
				}
			}
		}

		public void Dispose()
		{
			Unregister();

			if (_disposeCallback != null)
			{
				_disposeCallback();
			}

			_receiver.Dispose();
		}
	}
}
