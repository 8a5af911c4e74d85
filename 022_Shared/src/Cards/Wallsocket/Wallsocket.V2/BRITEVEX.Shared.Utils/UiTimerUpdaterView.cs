/*
 * View that is handed a TimeSpan as its new time.
 */
using System;

namespace BRITEVEX.Shared.Utils
{
    public interface IUiTimerUpdaterView
    {
        void UpdateTime(TimeSpan newTime);
    }
}
