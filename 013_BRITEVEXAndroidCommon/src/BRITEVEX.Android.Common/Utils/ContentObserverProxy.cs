/*
 * Content observer that passes each change notification, after base handling, to subscribers of
 * its Changed event; the backing delegate starts as a no-op, so raising it needs no null check.
 */
using System;
using Android.Content;
using Android.Database;
using Android.OS;

namespace BRITEVEX.Android.Common.Utils
{
	public class ContentObserverProxy : ContentObserver
	{
		private readonly ContentResolver _contentResolver;

		private Action<bool> _changed = selfChange => { };

		public ContentObserverProxy(Handler handler)
			: base(handler)
		{
		}

		public new event Action<bool> Changed
		{
			add => _changed += value;
			remove => _changed -= value;
		}

		public override void OnChange(bool selfChange)
		{
			base.OnChange(selfChange);

			_changed(selfChange);
		}
	}
}
