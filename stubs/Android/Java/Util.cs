// Stand-in for Java.Util, Java.IO, Java.Text and Java.Net (Mono.Android): collections, dates, files and URL encoding over .NET's own.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Java.Util
{
    public class ArrayList : Java.Lang.Object, System.Collections.IEnumerable
    {
        private readonly List<Java.Lang.Object> _items = new List<Java.Lang.Object>();
        public ArrayList(IEnumerable<string> items) { foreach (var s in items) _items.Add(s); }
        public int Size() => _items.Count;
        public Java.Lang.Object Get(int index) => _items[index];
        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
        public override string ToString() => "[" + string.Join(", ", _items) + "]";
    }

    /// <summary>java.util.PriorityQueue: the head is the least element by natural order.</summary>
    public class PriorityQueue : Java.Lang.Object
    {
        private readonly List<Java.Lang.Object> _items = new List<Java.Lang.Object>();
        private static IComparable Key(Java.Lang.Object o) => (IComparable)Java.Lang.Object.Unwrap(o);
        public bool Add(Java.Lang.Object item) { _items.Add(item); _items.Sort((a, b) => Key(a).CompareTo(Key(b))); return true; }
        public Java.Lang.Object Peek() => _items.Count == 0 ? null : _items[0];
        public Java.Lang.Object Poll() { var head = Peek(); if (head != null) _items.RemoveAt(0); return head; }
        public int Size() => _items.Count;
        public override string ToString() => "[" + string.Join(", ", _items) + "]";
    }

    public class Date : Java.Lang.Object
    {
        public Date() : this(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()) { }
        public Date(long time) { Time = time; }
        public long Time { get; set; }
        public bool Before(Date other) => Time < other.Time;
        internal DateTime ToLocal() => DateTimeOffset.FromUnixTimeMilliseconds(Time).LocalDateTime;
        /// <summary>
        /// Java's Date.toString also prints the time-zone name between the time and the year, for
        /// example "Mon Jan 05 10:00:00 UTC 2015"; this format leaves it out.
        /// </summary>
        public override string ToString() => ToLocal().ToString("ddd MMM dd HH:mm:ss yyyy", CultureInfo.InvariantCulture);
    }

    public class TimeZone : Java.Lang.Object
    {
        private readonly TimeZoneInfo _zone;
        private TimeZone(TimeZoneInfo zone) { _zone = zone; }
        public static TimeZone Default => new TimeZone(TimeZoneInfo.Local);
        public int GetOffset(long date) => (int)_zone.GetUtcOffset(DateTimeOffset.FromUnixTimeMilliseconds(date)).TotalMilliseconds;
    }

    public enum CalendarField { Millisecond = 14, Second = 13, Minute = 12, HourOfDay = 11 }

    public class Calendar : Java.Lang.Object
    {
        private DateTimeOffset _time = DateTimeOffset.UtcNow;
        public static Calendar Instance => new Calendar();
        public long TimeInMillis { get => _time.ToUnixTimeMilliseconds(); set => _time = DateTimeOffset.FromUnixTimeMilliseconds(value); }
        public void Add(CalendarField field, int amount)
        {
            switch (field)
            {
                case CalendarField.Millisecond: _time = _time.AddMilliseconds(amount); break;
                case CalendarField.Second: _time = _time.AddSeconds(amount); break;
                case CalendarField.Minute: _time = _time.AddMinutes(amount); break;
                case CalendarField.HourOfDay: _time = _time.AddHours(amount); break;
                // Any field not listed adds days in this class, whereas Java's Calendar.add
                // changes the field it is given.
                default: _time = _time.AddDays(amount); break;
            }
        }
    }
}

namespace Java.Text
{
    public class ParseException : Java.Lang.Exception
    {
        public ParseException(string message, int errorOffset) : base(message) { ErrorOffset = errorOffset; }
        public int ErrorOffset { get; }
    }

    /// <summary>java.text.SimpleDateFormat for the usual pattern letters (y M d H h m s S a Z).</summary>
    public abstract class DateFormat : Java.Lang.Object
    {
        public abstract string Format(Java.Util.Date date);
        public abstract Java.Util.Date Parse(string text);
    }

    public class SimpleDateFormat : DateFormat
    {
        private readonly string _netPattern;
        /// <summary>
        /// The pattern is rewritten character by character, so these letters are changed even
        /// inside quoted literal text. Z becomes zzz, which prints an offset such as -08:00, not
        /// Java's -0800.
        /// </summary>
        public SimpleDateFormat(string pattern) { _netPattern = pattern.Replace("'", "\"").Replace("S", "f").Replace("a", "tt").Replace("Z", "zzz"); }
        public override string Format(Java.Util.Date date) => date.ToLocal().ToString(_netPattern, CultureInfo.InvariantCulture);
        public override Java.Util.Date Parse(string text)
        {
            if (DateTimeOffset.TryParseExact(text, _netPattern, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var parsed))
                return new Java.Util.Date(parsed.ToUnixTimeMilliseconds());
            throw new ParseException("Unparseable date: \"" + text + "\"", 0);
        }
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        private readonly CultureInfo _culture;
        private Locale(CultureInfo culture) { _culture = culture; }
        public static Locale Default => new Locale(CultureInfo.CurrentCulture);
        public string Language => _culture.TwoLetterISOLanguageName;
        public string Country => _culture.Name.Contains('-') ? _culture.Name.Split('-').Last() : string.Empty;
        public override string ToString() => _culture.Name.Replace('-', '_');
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        private readonly string _path;
        public File(string path) { _path = path; }
        public File(File parent, string child) { _path = System.IO.Path.Combine(parent._path, child); }
        public string Name => System.IO.Path.GetFileName(_path.TrimEnd('/'));
        public string AbsolutePath => System.IO.Path.GetFullPath(_path);
        public bool IsFile => System.IO.File.Exists(_path);
        public bool IsDirectory => System.IO.Directory.Exists(_path);
        public bool IsHidden => Name.StartsWith(".");
        public File ParentFile => System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(_path.TrimEnd('/'))) is string parent ? new File(parent) : null;
        public bool Exists() => IsFile || IsDirectory;
        /// <summary>
        /// This always returns true, unlike Java's mkdirs, which returns false when the directory
        /// already existed or could not be made. A failure here throws instead.
        /// </summary>
        public bool Mkdirs() { System.IO.Directory.CreateDirectory(_path); return true; }
        public File[] ListFiles() => IsDirectory ? System.IO.Directory.GetFileSystemEntries(_path).Select(p => new File(p)).ToArray() : null;
        public bool Delete()
        {
            try
            {
                if (IsFile) { System.IO.File.Delete(_path); return true; }
                if (IsDirectory && !System.IO.Directory.EnumerateFileSystemEntries(_path).Any()) { System.IO.Directory.Delete(_path); return true; }
            }
            catch (System.IO.IOException) { }
            return false;
        }
        public override string ToString() => _path;
    }

    public class RandomAccessFile : Java.Lang.Object
    {
        private readonly System.IO.StreamReader _reader;
        /// <summary>
        /// The mode is ignored and the file is opened only for reading, so "rw" on a missing file
        /// throws here rather than creating it as Java does.
        /// </summary>
        public RandomAccessFile(string name, string mode) { _reader = new System.IO.StreamReader(name); }
        public string ReadLine() => _reader.ReadLine();
        protected override void Dispose(bool disposing) { if (disposing) _reader.Dispose(); }
    }
}

namespace Java.Net
{
    /// <summary>java.net.URLEncoder: application/x-www-form-urlencoded (letters, digits and ".-*_" kept, space as '+', the rest %XX of the charset's bytes).</summary>
    public static class URLEncoder
    {
        public static string Encode(string s, string enc)
        {
            var result = new System.Text.StringBuilder();
            foreach (byte b in System.Text.Encoding.GetEncoding(enc).GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '.' || c == '-' || c == '*' || c == '_') result.Append(c);
                else if (c == ' ') result.Append('+');
                else result.Append('%').Append(b.ToString("X2"));
            }
            return result.ToString();
        }
    }
}
