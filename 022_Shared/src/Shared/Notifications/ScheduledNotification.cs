/*
 * Base for notifications waiting in the scheduler's queue: a message plus the time it should fire.
 * The two subclasses add no members. The scheduler uses their types with OfType to drop one kind
 * of entry while keeping the other.
 */
using System;

namespace BRITEVEX.Shared.Notifications
{
    public abstract class ScheduledNotification
    {
        public readonly LocalNotificationMessage Message;
        public readonly DateTime Time;

        protected ScheduledNotification(LocalNotificationMessage message, DateTime time)
        {
            Message = message;
            Time = time;
        }
    }

    public class BonusScheduledNotification : ScheduledNotification
    {
        public BonusScheduledNotification(LocalNotificationMessage message, DateTime time)
            : base(message, time)
        {
        }
    }

    public class BoosterScheduledNotification : ScheduledNotification
    {
        public BoosterScheduledNotification(LocalNotificationMessage message, DateTime time)
            : base(message, time)
        {
        }
    }
}
