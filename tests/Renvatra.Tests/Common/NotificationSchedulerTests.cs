using System;
using System.Collections.Generic;
using BRITEVEX.FriendScoreboard.API.Model.Notification;
using SYDENOR.Common.ToastNotifications;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class NotificationSchedulerTests
    {
        // Stands for the friend scoreboard's toast controllers (TopWin/FriendPassingNotificationController): shows
        // what it is handed and says when its toast was shown, as their scene does.
        private class Presenter : INotificationPresenter
        {
            public readonly List<INotification> Shown = new List<INotification>();

            public Presenter(Notification type) { Type = type; }

            public event Action<INotificationPresenter, INotification> NotificationShown = delegate { };
            public Notification Type { get; }
            public INotification GetNotification => Shown.Count == 0 ? null : Shown[Shown.Count - 1];
            public void Show(INotification notification) { Shown.Add(notification); }
            public void Hide() { }
            public void Done() { NotificationShown(this, GetNotification); }
        }

        // Two toasts at once: the second (of another presenter) waits until the first presenter reports its toast shown.
        [Fact]
        public void The_next_toast_waits_until_the_presenter_reports_the_first_shown()
        {
            var scheduler = new NotificationScheduler();
            var topWin = new Presenter(Notification.TopWin);
            var passing = new Presenter(Notification.FriendPassing);
            scheduler.Register(topWin);
            scheduler.Register(passing);
            var first = new TopWinNotification("friend-1");
            var second = new FriendPassingNotification("friend-2", "Ann", "key");

            scheduler.Show(first);
            scheduler.Show(second);
            Assert.Equal(new INotification[] { first }, topWin.Shown);
            Assert.Empty(passing.Shown);

            topWin.Done();
            Assert.Equal(new INotification[] { second }, passing.Shown);
            Assert.Single(topWin.Shown);
        }

        // A presenter of the same type registered while the first one shows its toast: the first still frees the queue.
        [Fact]
        public void The_next_toast_follows_when_the_showing_presenter_is_replaced()
        {
            var scheduler = new NotificationScheduler();
            var topWin = new Presenter(Notification.TopWin);
            var passing = new Presenter(Notification.FriendPassing);
            scheduler.Register(topWin);
            scheduler.Register(passing);
            var second = new FriendPassingNotification("friend-2", "Ann", "key");

            scheduler.Show(new TopWinNotification("friend-1"));
            scheduler.Show(second);
            scheduler.Register(new Presenter(Notification.TopWin));
            topWin.Done();

            Assert.Equal(new INotification[] { second }, passing.Shown);
        }
    }
}
