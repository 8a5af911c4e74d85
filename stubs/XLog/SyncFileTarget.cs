// Stand-in for XLog's SyncFileTarget (XLog logging library): writes each line at once to a file of this run,
// "<prefix>_<yyyyMMdd_HHmmss>.txt" in the given folder, and hands back the last files' contents.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace XLog
{
    public class SyncFileTarget : Target, ILogStorage
    {
        private readonly object _lock = new object();
        private readonly string _directory;
        private readonly string _prefix;
        private StreamWriter _writer;

        public SyncFileTarget(IFormatter formatter, string directory, string fileNamePrefix)
            : base(formatter)
        {
            _directory = directory;
            _prefix = fileNamePrefix;
            Path = System.IO.Path.Combine(directory, fileNamePrefix + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".txt");
        }

        public string Path { get; }

        public override void Write(string content)
        {
            lock (_lock)
            {
                if (_writer == null)
                {
                    Directory.CreateDirectory(_directory);
                    _writer = new StreamWriter(new FileStream(Path, FileMode.Append, FileAccess.Write, FileShare.ReadWrite), new UTF8Encoding(false));
                }
                _writer.WriteLine(content);
                _writer.Flush();
            }
        }

        public override void Flush()
        {
            lock (_lock)
            {
                _writer?.Flush();
            }
        }

        public IEnumerable<byte[]> GetLastLogs(int count)
        {
            if (!Directory.Exists(_directory))
            {
                return Enumerable.Empty<byte[]>();
            }
            lock (_lock)
            {
                _writer?.Flush();
                return Directory.GetFiles(_directory, _prefix + "_*.txt")
                    .OrderByDescending(f => f, StringComparer.Ordinal)
                    .Take(count)
                    .Select(f =>
                    {
                        using (var stream = new FileStream(f, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                        using (var memory = new MemoryStream())
                        {
                            stream.CopyTo(memory);
                            return memory.ToArray();
                        }
                    })
                    .ToArray();
            }
        }
    }
}
