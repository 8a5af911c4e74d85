// Stand-in for Java.Lang (Mono.Android): Java's base object, boxed numbers, Runnable, Class, exceptions, as plain .NET types.
using System;
using System.Collections.Generic;

namespace Java.Interop
{
    public interface IJavaObject : IDisposable { }
}

namespace Java.Lang
{
    public class Object : Java.Interop.IJavaObject
    {
        public Object() { }
        public Object(IntPtr handle, Android.Runtime.JniHandleOwnership transfer) { }

        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }

        public static implicit operator Object(string value) => value == null ? null : new String(value);
        public static implicit operator Object(int value) => new Integer(value);
        public static implicit operator Object(long value) => new Long(value);
        public static implicit operator Object(bool value) => new Boolean(value);
        public static implicit operator Object(double value) => new Double(value);
        public static explicit operator string(Object value) => value?.ToString();
        public static explicit operator int(Object value) => Convert.ToInt32(Unwrap(value));

        internal static object Unwrap(Object value) => value is IBoxed b ? b.Value : value;

        /// <summary>Wraps a .NET value the way Java would box it (string, numbers, lists).</summary>
        public static Object Wrap(object value)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return o;
                case string s: return new String(s);
                case int i: return new Integer(i);
                case long l: return new Long(l);
                case bool b: return new Boolean(b);
                case float f: return new Float(f);
                case double d: return new Double(d);
                case IEnumerable<string> list: return new Java.Util.ArrayList(list);
                default: return new JavaBox(value);
            }
        }
    }

    internal interface IBoxed { object Value { get; } }

    internal sealed class JavaBox : Object, IBoxed
    {
        public JavaBox(object value) { Value = value; }
        public object Value { get; }
        public override string ToString() => Value?.ToString();
    }

    public sealed class String : Object, IBoxed
    {
        private readonly string _value;
        public String(string value) { _value = value; }
        object IBoxed.Value => _value;
        public override string ToString() => _value;
        public override bool Equals(object obj) => obj is String s && s._value == _value;
        public override int GetHashCode() => _value.GetHashCode();
    }

    public abstract class Number : Object, IBoxed
    {
        protected abstract object Boxed { get; }
        object IBoxed.Value => Boxed;
        /// <summary>
        /// Convert rounds a Double or Float to the nearest integer and throws OverflowException
        /// when the value is out of range, unlike Java's intValue and longValue, which truncate
        /// toward zero or wrap. For example, a Double of 2.5 gives 2 here, and so does Java, but
        /// 2.7 gives 3 here and 2 in Java.
        /// </summary>
        public int IntValue() => Convert.ToInt32(Boxed);
        public long LongValue() => Convert.ToInt64(Boxed);
        /// <summary>
        /// A Double of 1 prints as "1" here, while Java's Double.toString prints "1.0".
        /// </summary>
        public override string ToString() => Convert.ToString(Boxed, System.Globalization.CultureInfo.InvariantCulture);
        public override bool Equals(object obj) => obj is Number n && n.GetType() == GetType() && Equals(n.Boxed, Boxed);
        public override int GetHashCode() => Boxed.GetHashCode();
    }

    public sealed class Integer : Number
    {
        private readonly int _value;
        public Integer(int value) { _value = value; }
        protected override object Boxed => _value;
        public static Integer ValueOf(int value) => new Integer(value);
    }

    public sealed class Long : Number
    {
        private readonly long _value;
        public Long(long value) { _value = value; }
        protected override object Boxed => _value;
        public static Long ValueOf(long value) => new Long(value);
    }

    public sealed class Float : Number
    {
        private readonly float _value;
        public Float(float value) { _value = value; }
        protected override object Boxed => _value;
        public static float ParseFloat(string value)
        {
            if (value == null) throw new NullPointerException();
            if (!float.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out var f))
                throw new NumberFormatException("Invalid float: \"" + value + "\"");
            return f;
        }
    }

    public sealed class Double : Number
    {
        private readonly double _value;
        public Double(double value) { _value = value; }
        protected override object Boxed => _value;
    }

    public sealed class Boolean : Object, IBoxed
    {
        private readonly bool _value;
        public Boolean(bool value) { _value = value; }
        object IBoxed.Value => _value;
        public bool BooleanValue() => _value;
        public override string ToString() => _value ? "true" : "false";
    }

    public interface IRunnable { void Run(); }

    public class Runnable : Object, IRunnable
    {
        private readonly Action _action;
        public Runnable(Action action) { _action = action; }
        public virtual void Run() => _action?.Invoke();
    }

    public sealed class Class : Object
    {
        private Class() { }

        /// <summary>The device knows Android's own classes only; anything else is not on its class path.</summary>
        public static Class ForName(string className)
        {
            if (className != null && (className.StartsWith("android.") || className.StartsWith("java.")))
                return new Class();
            // A null className ends up here as ClassNotFoundException, unlike Java's
            // Class.forName, which throws NullPointerException.
            throw new ClassNotFoundException(className);
        }
    }

    public static class JavaSystem
    {
        private static readonly Dictionary<string, string> Properties = new Dictionary<string, string>
        {
            { "java.vm.version", "2.1.0" }, { "os.name", "Linux" }, { "line.separator", "\n" }, { "file.separator", "/" },
        };
        public static long CurrentTimeMillis() => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
        /// <summary>A system property; the device has no proxy set (http.proxyHost and http.proxyPort are absent) unless set.</summary>
        public static string GetProperty(string key) { lock (Properties) return Properties.TryGetValue(key, out var v) ? v : null; }
    }

    public sealed class Runtime : Object
    {
        private static readonly Runtime Instance = new Runtime();
        public static Runtime GetRuntime() => Instance;
        public long TotalMemory() => GC.GetTotalMemory(false);
        /// <summary>
        /// This is the process's available memory minus the managed heap. Java's freeMemory is the
        /// unused part of the heap the VM has already reserved, so values here can be far larger.
        /// </summary>
        public long FreeMemory() => Math.Max(0, GC.GetGCMemoryInfo().TotalAvailableMemoryBytes - GC.GetTotalMemory(false));
    }

    public sealed class StringBuilder : Object
    {
        private readonly System.Text.StringBuilder _builder;
        public StringBuilder(int capacity) { _builder = new System.Text.StringBuilder(capacity); }
        public StringBuilder Append(string value) { _builder.Append(value); return this; }
        public StringBuilder Append(object value) { _builder.Append(value); return this; }
        public override string ToString() => _builder.ToString();
    }

    public class Throwable : System.Exception, Java.Interop.IJavaObject
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
        public void Dispose() { }
    }

    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }

    public class RuntimeException : Exception
    {
        public RuntimeException() { }
        public RuntimeException(string message) : base(message) { }
    }

    public class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message) : base(message) { }
    }

    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message) : base(message) { }
    }

    public class NumberFormatException : IllegalArgumentException
    {
        public NumberFormatException(string message) : base(message) { }
    }

    public class NullPointerException : RuntimeException { }

    public class ClassNotFoundException : Exception
    {
        public ClassNotFoundException(string message) : base(message) { }
    }
}
