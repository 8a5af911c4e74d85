/*
 * Mutable battery and timer values. Empty is one shared instance, so writing to its setters
 * changes it for every reader.
 */
using System;

namespace SM.TimeMachine.Api
{
    public class TimeMachineModel
    {
        public static readonly TimeMachineModel Empty = new TimeMachineModel();

        public double BatteryProgress { get; set; }
        public double BatterySize { get; set; }
        public TimeSpan TimerCurrent { get; set; }
    }
}
