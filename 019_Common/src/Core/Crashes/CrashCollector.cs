/*
 * Writes exceptions to storage as crash files and reads them back. Collect builds a one-line
 * description from optional platform info and the thread type, and a body that starts with the
 * handled type followed by the exception chain. It then writes both to a new file named by a UTC
 * timestamp and a GUID. GetCrashIds sorts names ordinally, which for names made by Collect matches
 * creation order. GetCrash splits a file back into description and trace. One lock serialises all
 * file access.
 */
using System;
using System.IO;
using System.Linq;

namespace Core.Crashes
{
    public class CrashCollector
    {
        private const string Extension = ".crash";
        private const string DescriptionPrefix = "Description: ";

        private readonly object _lock = new object();
        private readonly IPlatformStorage _storage;
        private readonly ExceptionWriter _exceptionWriter;
        private readonly IPlatformInfoWriter _platformInfoWriter;
        /// <summary>
        /// Reports None until SetHandledThreadTypeReader supplies a reader.
        /// </summary>
        private Func<HandledThreadType> _handledThreadTypeReader = () => HandledThreadType.None;

        public CrashCollector(IPlatformStorage storage, ExceptionWriter exceptionWriter, IPlatformInfoWriter platformInfoWriter = null)
        {
            _storage = storage;
            _exceptionWriter = exceptionWriter;
            _platformInfoWriter = platformInfoWriter;
        }

        public static CrashCollector Current { get; set; }

        public void SubscribeOnReporter(IExceptionReporter reporter)
        {
            // The crash name that Collect returns is discarded in this subscription.
            reporter.ExceptionReported += e => Collect(e);
        }

        public void SetHandledThreadTypeReader(Func<HandledThreadType> reader)
        {
            _handledThreadTypeReader = reader;
        }

        public string Collect(Exception exception)
        {
            var description = new StringWriter();
            _platformInfoWriter?.Write(description);
            description.Write("Thread: {0}", _handledThreadTypeReader());
            var stackTrace = new StringWriter();
            stackTrace.WriteLine("Handled: {0}", GetHandledType(exception));
            _exceptionWriter.Write(stackTrace, exception);

            // Builds a 17-digit UTC timestamp to the millisecond, then a dash and 32 hex digits,
            // so two crashes in the same millisecond still get distinct names.
            var name = DateTime.UtcNow.ToString("yyyyMMddHHmmssfff") + "-" + Guid.NewGuid().ToString("N");
            lock (_lock)
            {
                using (var writer = new StreamWriter(_storage.OpenWrite(name + Extension)))
                {
                    // Folds newlines into " | " so the whole description fits on the first line,
                    // which GetCrash reads back as the description.
                    writer.WriteLine(DescriptionPrefix + description.ToString().Replace("\r", string.Empty).Replace("\n", " | "));
                    writer.Write(stackTrace.ToString());
                }
            }
            return name;
        }

        public static HandledType GetHandledType(Exception exception)
        {
            for (var e = exception; e != null; e = e.InnerException)
            {
                if (e is OutOfMemoryException)
                {
                    return HandledType.OutOfMemoryException;
                }
            }
            return HandledType.Exception;
        }

        public string[] GetCrashIds()
        {
            lock (_lock)
            {
                return _storage.GetFileNames("*" + Extension).OrderBy(id => id, StringComparer.Ordinal).ToArray();
            }
        }

        public Crash GetCrash(string crashId)
        {
            lock (_lock)
            {
                if (!_storage.Exists(crashId + Extension)) return null;
                using (var reader = new StreamReader(_storage.OpenRead(crashId + Extension)))
                {
                    var first = reader.ReadLine() ?? string.Empty;
                    // Strips the prefix when it is present; a file without it keeps its whole
                    // first line as the description.
                    var description = first.StartsWith(DescriptionPrefix, StringComparison.Ordinal) ? first.Substring(DescriptionPrefix.Length) : first;
                    return new Crash(description, reader.ReadToEnd());
                }
            }
        }

        public bool DeleteCrash(string crashId)
        {
            lock (_lock)
            {
                return _storage.Delete(crashId + Extension);
            }
        }
    }
}
