/*
 * Builds a new Countdown from the time source, update callback and completion callback it is
 * given.
 */
using System;
using SYDENOR.Common.Utils;

namespace SYDENOR.Common.UI.Controls.V3.Factory
{
    public class CountdownFactory : ICountdownFactory
    {
        public Countdown Create(Func<TimeSpan> getTime, Action<TimeSpan> update, Action completed)
        {
            return new Countdown(getTime, update, completed);
        }
    }
}
