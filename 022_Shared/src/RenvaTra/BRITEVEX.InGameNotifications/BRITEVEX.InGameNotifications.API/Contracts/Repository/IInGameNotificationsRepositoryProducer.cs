/*
 * Producer side of the notification repository. AddToQueue returns nothing, while
 * AddToQueueAndWait completes with the notification's result.
 */
using System.Threading.Tasks;
using BRITEVEX.InGameNotifications.API.Model;

namespace BRITEVEX.InGameNotifications.API.Contracts.Repository
{
    public interface IInGameNotificationsRepositoryProducer
    {
        void AddToQueue(InGameNotificationModel notificationModel);

        Task<InGameNotificationResult> AddToQueueAndWait(InGameNotificationModel notificationModel);
    }
}
