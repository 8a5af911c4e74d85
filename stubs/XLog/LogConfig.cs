// Stand-in for XLog's LogConfig (XLog logging library): formatter, on/off switch and targets by level range.
// Callers read the field "TargetConfigs" by reflection (LogExtensions.GetFileTargets / GetLogStorages).
using System;
using System.Collections.Generic;

namespace XLog
{
    public class LogConfig
    {
        private readonly List<TargetConfig> TargetConfigs = new List<TargetConfig>();

        public LogConfig(IFormatter formatter)
        {
            Formatter = formatter;
        }

        public IFormatter Formatter { get; }

        public bool IsEnabled { get; set; } = true;

        public void AddTarget(LogLevel minLevel, LogLevel maxLevel, Target target)
        {
            lock (TargetConfigs)
            {
                TargetConfigs.Add(new TargetConfig(minLevel, maxLevel, target));
            }
        }

        internal bool IsLevelEnabled(LogLevel level)
        {
            if (!IsEnabled)
            {
                return false;
            }
            lock (TargetConfigs)
            {
                return TargetConfigs.Exists(t => t.Accepts(level));
            }
        }

        internal void Write(Entry entry)
        {
            if (!IsEnabled)
            {
                return;
            }
            lock (TargetConfigs)
            {
                foreach (TargetConfig config in TargetConfigs)
                {
                    if (!config.Accepts(entry.Level))
                    {
                        continue;
                    }
                    try
                    {
                        config.Target.Write(entry, Formatter);
                    }
                    catch (Exception ex)
                    {
                        Console.Error.WriteLine("XLog: target " + config.Target.GetType().Name + " failed: " + ex.Message);
                    }
                }
            }
        }

        internal void Flush()
        {
            lock (TargetConfigs)
            {
                foreach (TargetConfig config in TargetConfigs)
                {
                    config.Target.Flush();
                }
            }
        }
    }
}
