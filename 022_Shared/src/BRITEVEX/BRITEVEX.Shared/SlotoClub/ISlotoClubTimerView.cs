/*
 * Club timer view: update with a TimeSpan, show, and hide.
 */
using System;

namespace BRITEVEX.Shared.SlotoClub
{
    public interface ISlotoClubTimerView
    {
        void UpdateSlotoClubTimer(TimeSpan endTime);

        void ShowSlotoClubTimer();
        void HideSotoClubTimer();
    }
}
