/*
 * Consumer side of the in-game notification repository: an event signals additions,
 * GetNotification returns a demand, and CancelAll cancels.
 */
using System;
using BRITEVEX.InGameNotifications.API.Model;

namespace BRITEVEX.InGameNotifications.API.Contracts.Repository
{
    public interface IInGameNotificationsRepositoryConsumer
    {
        event Action NewNotificationAdded;

        InGameNotificationDemand GetNotification();

        void CancelAll();
    }
}
