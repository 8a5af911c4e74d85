using System;

namespace SM.TimeMachine.Api
{
    // State of the time machine: its battery charge and the timer till the next travel.
    public class TimeMachineModel
    {
        public static readonly TimeMachineModel Empty = new TimeMachineModel();

        public double BatteryProgress { get; set; }
        public double BatterySize { get; set; }
        public TimeSpan TimerCurrent { get; set; }
    }
}
