/*
 * Writes XLog entries to Android logcat under a fixed tag, mapping each XLog level onto the
 * matching logcat priority.
 */
using System;
using Android.Util;
using XLog;

namespace BRITEVEX.Android.Common
{
    public class LogcatTarget : Target
    {
        private readonly string _tag;


        public LogcatTarget(string tag)
            : this(null, tag)
        {
        }


        public LogcatTarget(IFormatter formatter, string tag)
            : base(formatter)
        {
            _tag = tag;
        }


        public override void Write(Entry entry, IFormatter formatter)
        {
            // A formatter given to the constructor takes precedence over the one passed with each
            // call.
            string message = (Formatter ?? formatter).Format(entry);

            switch (entry.Level)
            {
                case LogLevel.Fine: Log.Verbose(_tag, message); break;
                case LogLevel.Debug: Log.Debug(_tag, message); break;
                case LogLevel.Info: Log.Info(_tag, message); break;
                case LogLevel.Warning: Log.Warn(_tag, message); break;
                case LogLevel.Error: Log.Error(_tag, message); break;
                // Fatal maps to logcat's Assert priority, the highest. Any level outside the six
                // listed throws.
                case LogLevel.Fatal: Log.WriteLine(LogPriority.Assert, _tag, message); break;
                default: throw new ArgumentOutOfRangeException();
            }
        }


        /// <summary>
        /// Raw string content is dropped, so only structured entries reach logcat.
        /// </summary>
        public override void Write(string content)
        {
        }
    }
}
