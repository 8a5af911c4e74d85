/*
 * Per-request progress of activities, filled in by the notification component's handlers and read
 * by the predicates.
 */
namespace BRITEVEX.Machines.Slots.Components.SlotActivitiesNotification.Utility
{
    public class SlotActivitiesModelDto
    {
        public bool IsFreespinsEnd = false;
        public bool IsRespinsEnd = false;
        public int BonusGamesFinishedCount = 0;
        public int MiniGamesFinishedCount = 0;
        public bool HasModuleMiniGame = false;
        /// <summary>
        /// This starts as true, but ResetData sets it to false, so "popups left" reads false before
        /// the first request and true from each request until the popups are marked finished.
        /// </summary>
        public bool AllPopupsFinished = true;

        public void ResetData()
        {
            IsFreespinsEnd = false;
            IsRespinsEnd = false;
            BonusGamesFinishedCount = 0;
            MiniGamesFinishedCount = 0;
            HasModuleMiniGame = false;
            AllPopupsFinished = false;
        }
    }
}
