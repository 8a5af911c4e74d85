// Part of the XLog stand-in (XLog logging library): a target with the level range it takes.
// Callers read the field "Target" by reflection (LogExtensions.GetFileTargets).
namespace XLog
{
    internal sealed class TargetConfig
    {
        public readonly LogLevel MinLevel;
        public readonly LogLevel MaxLevel;
        public readonly Target Target;

        public TargetConfig(LogLevel minLevel, LogLevel maxLevel, Target target)
        {
            MinLevel = minLevel;
            MaxLevel = maxLevel;
            Target = target;
        }

        public bool Accepts(LogLevel level) => level != LogLevel.None && level >= MinLevel && level <= MaxLevel;
    }
}
