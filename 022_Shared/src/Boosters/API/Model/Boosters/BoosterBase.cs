/*
 * Base for timed boosters. The constructor sets a UTC ready time from a countdown in seconds and
 * wires a one-second GameTimer but does not start it; AddTime starts it. Each tick raises
 * TimerElapsed until no time is left, then stops the timer and raises Finished. Remaining time is
 * worked out from the clock on every read, so the display properties stay correct between ticks.
 */
using Evtero;
using Evtero.Ext;
using Evtero.Tools;
using SYDENOR.Common.Utils;
using System;

namespace BRITEVEX.Boosters.API.Model.Boosters
{
    public abstract class BoosterBase : IDisposable, IUiTimerUpdaterDataProvider
    {
        private GameTimer _timer;

        /// <summary>
        /// Both events start with an empty handler, so raising them needs no null check.
        /// </summary>
        public event Action TimerElapsed = () => { };

        public event Action Finished = () => { };

        public long TimeToFinish;
        public abstract BoosterType Type { get; }


        protected BoosterBase(long timeToFinish)
        {
            TimeToFinish = timeToFinish;
            _timer = new GameTimer(0f, 1000f);
            _timer.Elapsed += TimerOnElapsed;
            ReadyTime = DateTime.UtcNow.AddSeconds(timeToFinish);
        }

        public DateTime ReadyTime { get; private set; }

        /// <summary>
        /// Truncated to whole seconds, and negative once the ready time has passed.
        /// </summary>
        public int LeftTime => (int)(ReadyTime - DateTime.UtcNow).TotalSeconds;
        public int Days => LeftTime / (60 * 60 * 24);
        public string Hours => (LeftTime / 3600).ToTwoDigitString();
        public string Minutes => ((LeftTime % 3600) / 60).ToTwoDigitString();
        public string Seconds => (LeftTime % 60).ToTwoDigitString();
        
        public void AddTime(long seconds)
        {
            // A negative remainder is clamped to zero, so an expired booster extends from now. For
            // example, 30 seconds left plus 60 added gives 90.
            int left = Math.Max(0, LeftTime);
            long time = seconds + left;
            
            ReadyTime = DateTime.UtcNow.AddSeconds(time);
            TimeToFinish = time;
            _timer.Start();
        }

        public void Dispose()
        {
            if (_timer != null)
            {
                _timer.Elapsed -= TimerOnElapsed;
                _timer.Stop();
                _timer = null;
            }
        }

        public bool IsActive()
        {
            return LeftTime > 0;
        }

        public TimeSpan GetRemainingTime => LeftTime < 0 ? TimeSpan.Zero : TimeSpan.FromSeconds(LeftTime);

        private void TimerOnElapsed()
        {
            // On the first tick at or past zero the timer stops and Finished fires instead of
            // TimerElapsed.
            if (LeftTime <= 0)
            {
                _timer.Stop();
                Finished();
                return;
            }

            TimerElapsed();
        }
    }
}
