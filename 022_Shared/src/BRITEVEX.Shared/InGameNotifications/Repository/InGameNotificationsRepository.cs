/*
 * Stores notification demands first-in, first-out: producers enqueue them and a consumer dequeues
 * them. Each add raises NewNotificationAdded right after enqueueing, so a handler can fetch the
 * item at once.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using BRITEVEX.InGameNotifications.API.Contracts.Repository;
using BRITEVEX.InGameNotifications.API.Model;

namespace BRITEVEX.Shared.InGameNotifications.Repository
{
    #region Default Repsitory
    public class InGameNotificationsRepository : IInGameNotificationsRepositoryConsumer, IInGameNotificationsRepositoryProducer
    {
        private readonly System.Collections.Generic.Queue<InGameNotificationDemand> _notifications;
        /// <summary>
        /// Starting with an empty delegate lets the event be raised when nothing has subscribed.
        /// </summary>
        public event Action NewNotificationAdded = () => { };

        public InGameNotificationsRepository()
        {
            _notifications = new System.Collections.Generic.Queue<InGameNotificationDemand>();
        }

        public InGameNotificationDemand GetNotification()
        {
            // On an empty queue this returns the Empty demand instead of throwing.
            return _notifications.Any() ? _notifications.Dequeue() : InGameNotificationDemand.Empty;
        }

        public void AddToQueue(InGameNotificationModel notificationModel)
        {
            var demand = notificationModel.AsDemand();
            _notifications.Enqueue(demand);
            NewNotificationAdded();
        }

        public Task<InGameNotificationResult> AddToQueueAndWait(InGameNotificationModel notificationModel)
        {
            var demand = notificationModel.AsDemandAsync();
            _notifications.Enqueue(demand);
            NewNotificationAdded();
            // The task completes only when a result is set on this demand.
            return demand.CompletionTask;
        }

        public void CancelAll()
        {
            var notification = GetNotification();
            // Drains the queue until Empty comes back, giving each pending demand the Nothing
            // result.
            while(notification != InGameNotificationDemand.Empty)
            {
                notification.SetResult(InGameNotificationResult.Nothing);
                notification = GetNotification();
            }
        }
    }
    #endregion
}
