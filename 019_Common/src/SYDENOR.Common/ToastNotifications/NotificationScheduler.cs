/*
 * Shows at most one notification at a time: a notification goes to the presenter registered for
 * its Type, or waits in arrival order if another is showing. When the showing presenter raises
 * NotificationShown, or is unregistered while showing, the next queued notification whose Type
 * still has a presenter is shown. Shared state changes only under one lock, and presenter Show and
 * Hide calls are made after the lock is released.
 */
using System.Collections.Generic;
using XLog;

namespace SYDENOR.Common.ToastNotifications
{
	public class NotificationScheduler
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("NotificationScheduler");

		private readonly object _sync = new object();
		private readonly Dictionary<Notification, INotificationPresenter> _presenters = new Dictionary<Notification, INotificationPresenter>();
		private readonly Queue<INotification> _pending = new Queue<INotification>();
		/// <summary>
		/// Presenter currently displaying; null means the next Show call displays at once instead
		/// of queuing.
		/// </summary>
		private INotificationPresenter _showing;

		public void Register(INotificationPresenter presenter)
		{
			lock (_sync)
			{
				INotificationPresenter previous;
				// A replaced presenter stays subscribed if it is the one showing, so it can still
				// report completion and move the queue on.
				if (_presenters.TryGetValue(presenter.Type, out previous) && previous != presenter && previous != _showing)
				{
					previous.NotificationShown -= OnNotificationShown;
				}
				_presenters[presenter.Type] = presenter;
				// Removing before adding keeps a repeated Register of the same presenter from
				// attaching the handler twice.
				presenter.NotificationShown -= OnNotificationShown;
				presenter.NotificationShown += OnNotificationShown;
			}
		}

		public void Unregister(INotificationPresenter presenter)
		{
			INotificationPresenter next = null;
			INotification nextNotification = null;
			bool wasShowing;
			lock (_sync)
			{
				presenter.NotificationShown -= OnNotificationShown;
				INotificationPresenter registered;
				if (_presenters.TryGetValue(presenter.Type, out registered) && registered == presenter)
				{
					_presenters.Remove(presenter.Type);
				}
				// The showing presenter loses its NotificationShown handler above, so the queue is
				// handed on here or it would stall.
				wasShowing = _showing == presenter;
				if (wasShowing)
				{
					_showing = null;
					TakeNext(out next, out nextNotification);
				}
			}
			// Presenter code runs only after the lock is released, never while scheduler state is
			// held locked.
			if (wasShowing)
			{
				presenter.Hide();
			}
			next?.Show(nextNotification);
		}

		public void Show(INotification notification)
		{
			if (notification == null)
			{
				return;
			}

			INotificationPresenter presenter;
			lock (_sync)
			{
				if (!_presenters.TryGetValue(notification.Type, out presenter))
				{
					Log.Info("No presenter for the notification " + notification.Type + ": dropped");
					return;
				}
				if (_showing != null)
				{
					_pending.Enqueue(notification);
					return;
				}
				_showing = presenter;
			}
			presenter.Show(notification);
		}

		private void OnNotificationShown(INotificationPresenter presenter, INotification notification)
		{
			INotificationPresenter next;
			INotification nextNotification;
			lock (_sync)
			{
				// Events from any presenter other than the current one do not advance the queue.
				if (_showing != presenter)
				{
					return;
				}
				_showing = null;
				TakeNext(out next, out nextNotification);
			}
			next?.Show(nextNotification);
		}

		/// <summary>
		/// Must run under _sync; dequeues until a notification whose Type has a presenter,
		/// discarding the rest, and makes that presenter _showing.
		/// </summary>
		private void TakeNext(out INotificationPresenter next, out INotification nextNotification)
		{
			next = null;
			nextNotification = null;
			while (_pending.Count > 0)
			{
				var notification = _pending.Dequeue();
				INotificationPresenter presenter;
				if (_presenters.TryGetValue(notification.Type, out presenter))
				{
					_showing = presenter;
					next = presenter;
					nextNotification = notification;
					return;
				}
			}
		}
	}
}
