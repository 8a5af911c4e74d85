// Stand-in for Android.OS and Android.Runtime (Mono.Android): Bundle as a map, a main-thread Handler queue the start program drives, the build constants of the stand-in device.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Runtime
{
    public enum JniHandleOwnership { DoNotTransfer = 0 }

    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception e) { Exception = e; }
        public Exception Exception { get; }
        public bool Handled { get; set; }
    }

    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>An exception that reached the top of the main thread: handlers may mark it handled, else the app dies (rethrown).</summary>
        public static void RaiseThrowable(Exception e)
        {
            var args = new RaiseThrowableEventArgs(e);
            UnhandledExceptionRaiser?.Invoke(null, args);
            if (!args.Handled) global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
        }
    }

    /// <summary>Copies the app's resource ids into the libraries' Resource classes, as Xamarin does at start. The app's designer is
    /// the class named Resource that has UpdateIdValues.</summary>
    public static class ResourceIdManager
    {
        private static bool _done;
        private static Type _appDesigner;

        public static void UpdateIdValues()
        {
            if (_done) return;
            _done = true;
            AppDesigner?.GetMethod("UpdateIdValues", Type.EmptyTypes)?.Invoke(null, null);
        }

        public static Type AppDesigner => _appDesigner ?? (_appDesigner = FindAppDesigner());

        private static Type FindAppDesigner()
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic && !a.GetName().Name.StartsWith("System") && !a.GetName().Name.StartsWith("Microsoft")))
            {
                Type[] types;
                try { types = assembly.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                var designer = types.FirstOrDefault(t => t.Name == "Resource" && t.GetMethod("UpdateIdValues", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static, null, Type.EmptyTypes, null) != null);
                if (designer != null) return designer;
            }
            return null;
        }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        HoneycombMr2 = 13, IceCreamSandwich = 14, IceCreamSandwichMr1 = 15, Kitkat = 19, Lollipop = 21,
    }

    /// <summary>The stand-in device: a Lollipop phone; the start program may change these before the app starts.</summary>
    public static class Build
    {
        public static class VERSION
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.Lollipop;
            public static string Release { get; set; } = "5.0";
        }
        public static string Model { get; set; } = "StandIn";
        public static string Manufacturer { get; set; } = "Renvatra";
        public static string Brand { get; set; } = "standin";
        public static string Serial { get; set; } = "0123456789ABCDEF";
    }

    public interface IParcelable { }

    public class Bundle : Java.Lang.Object, IParcelable
    {
        private readonly Dictionary<string, Java.Lang.Object> _map = new Dictionary<string, Java.Lang.Object>();

        public Bundle() { }
        public Bundle(int capacity) { }
        public Bundle(Bundle other) { if (other != null) PutAll(other); }

        public ICollection<string> KeySet() => _map.Keys.ToList();
        public bool ContainsKey(string key) => _map.ContainsKey(key);
        public void PutAll(Bundle other) { foreach (var kv in other._map) _map[kv.Key] = kv.Value; }

        public Java.Lang.Object Get(string key) => _map.TryGetValue(key, out var v) ? v : null;

        public void PutString(string key, string value) => _map[key] = value;
        public void PutInt(string key, int value) => _map[key] = value;
        public void PutLong(string key, long value) => _map[key] = value;
        public void PutBoolean(string key, bool value) => _map[key] = value;
        public void PutParcelable(string key, IParcelable value) => _map[key] = Java.Lang.Object.Wrap(value);
        public void PutStringArrayList(string key, IList<string> value) => _map[key] = value == null ? null : new Java.Util.ArrayList(value);

        public string GetString(string key) => Get(key) is Java.Lang.String s ? s.ToString() : null;
        public int GetInt(string key, int defaultValue = 0) => Get(key) is Java.Lang.Number n ? n.IntValue() : defaultValue;
        public long GetLong(string key, long defaultValue = 0) => Get(key) is Java.Lang.Number n ? n.LongValue() : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Get(key) is Java.Lang.Boolean b ? b.BooleanValue() : defaultValue;
        public IParcelable GetParcelable(string key) => Get(key) is IParcelable p ? p : (Java.Lang.Object.Unwrap(Get(key)) as IParcelable);
        public IList<string> GetStringArrayList(string key) => Get(key) is Java.Util.ArrayList list ? Enumerable.Range(0, list.Size()).Select(i => (string)list.Get(i)).ToList() : null;

        public override string ToString() => "Bundle[{" + string.Join(", ", _map.Select(kv => kv.Key + "=" + kv.Value)) + "}]";
    }

    public interface IBinder : Java.Interop.IJavaObject { }

    public class Binder : Java.Lang.Object, IBinder { }

    /// <summary>The main thread's message queue. The start program (or a test) runs what is due with RunPending.</summary>
    public sealed class Looper : Java.Lang.Object
    {
        private readonly List<(DateTime due, long seq, Java.Lang.IRunnable work, Handler owner)> _queue = new List<(DateTime, long, Java.Lang.IRunnable, Handler)>();
        private long _seq;

        public static Looper MainLooper { get; } = new Looper();

        /// <summary>The thread that drives the main queue (the one that called PrepareMainLooper or RunPending last).</summary>
        public int ThreadId { get; private set; } = -1;

        /// <summary>Makes the calling thread the main (UI) thread, as Android's process start does: its SynchronizationContext posts to this queue.</summary>
        public static void PrepareMainLooper()
        {
            MainLooper.ThreadId = global::System.Environment.CurrentManagedThreadId;
            if (!(global::System.Threading.SynchronizationContext.Current is LooperSynchronizationContext))
                global::System.Threading.SynchronizationContext.SetSynchronizationContext(new LooperSynchronizationContext(MainLooper));
        }

        /// <summary>The UI thread's context (as Xamarin's): Post queues the work on the looper; Send runs it at once on the looper's thread, else queues it and waits.</summary>
        private sealed class LooperSynchronizationContext : global::System.Threading.SynchronizationContext
        {
            private readonly Looper _looper;
            public LooperSynchronizationContext(Looper looper) { _looper = looper; }
            public override void Post(global::System.Threading.SendOrPostCallback d, object state) => new Handler(_looper).Post(() => d(state));
            public override void Send(global::System.Threading.SendOrPostCallback d, object state)
            {
                if (global::System.Environment.CurrentManagedThreadId == _looper.ThreadId) { d(state); return; }
                using (var done = new global::System.Threading.ManualResetEventSlim())
                {
                    Exception error = null;
                    new Handler(_looper).Post(() => { try { d(state); } catch (Exception e) { error = e; } finally { done.Set(); } });
                    done.Wait();
                    if (error != null) global::System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
                }
            }
            public override global::System.Threading.SynchronizationContext CreateCopy() => this;
        }

        internal void Enqueue(Handler owner, Java.Lang.IRunnable work, long delayMillis)
        {
            lock (_queue) _queue.Add((DateTime.UtcNow.AddMilliseconds(Math.Max(0, delayMillis)), _seq++, work, owner));
        }

        internal void Remove(Handler owner, Java.Lang.IRunnable work)
        {
            lock (_queue) _queue.RemoveAll(e => e.owner == owner && (work == null || ReferenceEquals(e.work, work)));
        }

        /// <summary>Runs every queued work item due by now (or, when ignoreDelays, also those queued before the call, however delayed),
        /// in due order; returns how many ran. Work that reposts itself with a delay (a frame loop) waits for a later call.</summary>
        public int RunPending(bool ignoreDelays = false)
        {
            var previous = global::System.Threading.SynchronizationContext.Current;
            if (this == MainLooper) PrepareMainLooper();
            try { return RunQueued(ignoreDelays); }
            finally { global::System.Threading.SynchronizationContext.SetSynchronizationContext(previous); }
        }

        private int RunQueued(bool ignoreDelays)
        {
            long queuedBefore;
            lock (_queue) queuedBefore = _seq;
            int ran = 0;
            while (true)
            {
                (DateTime due, long seq, Java.Lang.IRunnable work, Handler owner) next;
                lock (_queue)
                {
                    var ready = _queue.Where(e => (ignoreDelays && e.seq < queuedBefore) || e.due <= DateTime.UtcNow).OrderBy(e => e.due).ThenBy(e => e.seq).ToList();
                    if (ready.Count == 0) return ran;
                    next = ready[0];
                    _queue.Remove(next);
                }
                // as Android's main thread: an exception its work throws goes to the app's handler (AndroidEnvironment), and ends the app unless handled
                try { next.work.Run(); }
                catch (Exception e) { Android.Runtime.AndroidEnvironment.RaiseThrowable(e); }
                ran++;
            }
        }
    }

    public class Handler : Java.Lang.Object
    {
        private readonly Looper _looper;
        public Handler() : this(Looper.MainLooper) { }
        public Handler(Looper looper) { _looper = looper; }

        public bool Post(Action action) => Post(new Java.Lang.Runnable(action));
        public bool Post(Java.Lang.IRunnable r) { _looper.Enqueue(this, r, 0); return true; }
        public bool PostDelayed(Java.Lang.IRunnable r, long delayMillis) { _looper.Enqueue(this, r, delayMillis); return true; }
        public void RemoveCallbacks(Java.Lang.IRunnable r) => _looper.Remove(this, r);
    }

    public static class Environment
    {
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(Android.App.Application.DeviceStorage("sdcard"));
    }

    public class Vibrator : Java.Lang.Object
    {
        public bool HasVibrator => true;
        public long LastVibration { get; private set; }
        public void Vibrate(long milliseconds) { LastVibration = milliseconds; Android.Util.Log.Debug("Vibrator", "vibrate " + milliseconds + " ms"); }
        public void Cancel() => LastVibration = 0;
    }

    public static class Debug
    {
        /// <summary>Memory the process holds outside the managed heap.</summary>
        public static long NativeHeapAllocatedSize => Math.Max(0, global::System.Environment.WorkingSet - GC.GetTotalMemory(false));
    }
}
