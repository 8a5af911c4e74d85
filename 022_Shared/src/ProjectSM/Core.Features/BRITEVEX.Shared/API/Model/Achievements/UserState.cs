/*
 * Records a user's numeric progress on a goal and an event count.
 */
namespace BRITEVEX.Shared.API.Model.Achievements
{
    public class UserState
    {
        public double progress;
        public long eventsCount;
    }
}
