// Stand-in for Android.Content, Android.Content.PM and Android.Content.Res (Mono.Android): Context, Intent with its extras,
// SharedPreferences kept in a file, broadcasts delivered to registered and manifest receivers, the package manager of the stand-in device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.OS;

namespace Android.Content
{
    public enum FileCreationMode { Private = 0 }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000, NewTask = 0x10000000, ClearTop = 0x04000000,
    }

    [Flags]
    public enum Bind { AutoCreate = 1 }

    public interface IDialogInterface { void Dismiss(); }
    public interface IDialogInterfaceOnClickListener { void OnClick(IDialogInterface dialog, int which); }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }

    public interface IServiceConnection : Java.Interop.IJavaObject
    {
        void OnServiceConnected(ComponentName name, IBinder service);
        void OnServiceDisconnected(ComponentName name);
    }

    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string packageName, string className) { PackageName = packageName; ClassName = className; }
        public string PackageName { get; }
        public string ClassName { get; }
        public override string ToString() => "ComponentInfo{" + PackageName + "/" + ClassName + "}";
    }

    public class ActivityNotFoundException : Java.Lang.RuntimeException { }

    public class IntentSender : Java.Lang.Object
    {
        internal IntentSender(Android.App.PendingIntent owner) { Owner = owner; }
        internal Android.App.PendingIntent Owner { get; }
    }

    public class Intent : Java.Lang.Object, IParcelable
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionMain = "android.intent.action.MAIN";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";

        private readonly HashSet<string> _categories = new HashSet<string>();
        private Bundle _extras;

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { SetClass(context, type); }
        public Intent(Intent other)
        {
            Action = other.Action; Data = other.Data; Component = other.Component; Package = other.Package; Flags = other.Flags; Type = other.Type;
            foreach (var c in other._categories) _categories.Add(c);
            if (other._extras != null) _extras = new Bundle(other._extras);
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string DataString => Data?.ToString();
        public string Type { get; set; }
        public string Package { get; private set; }
        public ComponentName Component { get; set; }
        public ActivityFlags Flags { get; set; }
        /// <summary>A copy of the extras, as Android hands out; null when none were put.</summary>
        public Bundle Extras => _extras == null ? null : new Bundle(_extras);

        private Bundle E => _extras ?? (_extras = new Bundle());

        public Intent SetData(Android.Net.Uri data) { Data = data; return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent AddCategory(string category) { _categories.Add(category); return this; }
        public bool HasCategory(string category) => _categories.Contains(category);
        public Intent SetClass(Context context, Type type) { Component = new ComponentName(context?.PackageName, type.FullName); return this; }
        public Intent SetClassName(Context context, string className) { Component = new ComponentName(context?.PackageName, className); return this; }
        public Intent SetClassName(string packageName, string className) { Component = new ComponentName(packageName, className); return this; }

        public bool HasExtra(string name) => _extras != null && _extras.ContainsKey(name);
        public Intent PutExtras(Bundle extras) { if (extras != null) E.PutAll(extras); return this; }
        public Intent PutExtras(Intent src) { if (src._extras != null) E.PutAll(src._extras); return this; }
        public Intent PutExtra(string name, string value) { E.PutString(name, value); return this; }
        public Intent PutExtra(string name, int value) { E.PutInt(name, value); return this; }
        public Intent PutExtra(string name, long value) { E.PutLong(name, value); return this; }
        public Intent PutExtra(string name, bool value) { E.PutBoolean(name, value); return this; }
        public string GetStringExtra(string name) => _extras?.GetString(name);
        public long GetLongExtra(string name, long defaultValue) => _extras?.GetLong(name, defaultValue) ?? defaultValue;
        public bool GetBooleanExtra(string name, bool defaultValue) => _extras?.GetBoolean(name, defaultValue) ?? defaultValue;

        public override string ToString() => "Intent { act=" + Action + (Data != null ? " dat=" + Data : "") + (Component != null ? " cmp=" + Component.ClassName : "") + (_extras != null ? " (has extras)" : "") + " }";
    }

    public class IntentFilter : Java.Lang.Object
    {
        private readonly List<string> _actions = new List<string>();
        public IntentFilter() { }
        public int Priority { get; set; }
        public void AddAction(string action) => _actions.Add(action);
        /// <summary>
        /// Only the action is compared here; Android's filter matching also checks the intent's
        /// data, type and categories against the filter.
        /// </summary>
        public bool Matches(Intent intent) => intent.Action != null && _actions.Contains(intent.Action);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
        public abstract void OnReceive(Context context, Intent intent);
        public Android.App.Result ResultCode { get; set; }
        public string ResultData { get; set; }
        public bool IsOrderedBroadcast { get; internal set; }
        internal bool Aborted { get; private set; }
        /// <summary>
        /// The extras argument is dropped in this stub, unlike Android, where setResult also stores
        /// them as the result extras for the next receiver.
        /// </summary>
        public void SetResult(Android.App.Result code, string data, Bundle extras) { ResultCode = code; ResultData = data; }
    }

    public interface ISharedPreferencesEditor : IDisposable
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor Remove(string key);
        ISharedPreferencesEditor Clear();
        bool Commit();
        void Apply();
    }

    public interface ISharedPreferences : IDisposable
    {
        IDictionary<string, object> All { get; }
        bool Contains(string key);
        string GetString(string key, string defValue);
        int GetInt(string key, int defValue);
        bool GetBoolean(string key, bool defValue);
        ISharedPreferencesEditor Edit();
    }

    /// <summary>SharedPreferences kept in a file (one "key\ttype\tvalue" line each) under the device's storage; one instance a file, as Android does.</summary>
    internal sealed class FileSharedPreferences : Java.Lang.Object, ISharedPreferences
    {
        private static readonly Dictionary<string, FileSharedPreferences> Open = new Dictionary<string, FileSharedPreferences>();
        private readonly string _path;
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public static FileSharedPreferences Get(string path)
        {
            lock (Open)
            {
                if (!Open.TryGetValue(path, out var prefs)) Open[path] = prefs = new FileSharedPreferences(path);
                return prefs;
            }
        }

        internal static void ForgetAll() { lock (Open) Open.Clear(); }

        private FileSharedPreferences(string path)
        {
            _path = path;
            if (!File.Exists(path)) return;
            foreach (var line in File.ReadAllLines(path))
            {
                var parts = line.Split('\t');
                if (parts.Length != 3) continue;
                var text = Uri.UnescapeDataString(parts[2]);
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                switch (parts[1])
                {
                    case "s": _values[parts[0]] = text; break;
                    case "i": _values[parts[0]] = int.Parse(text, inv); break;
                    case "l": _values[parts[0]] = long.Parse(text, inv); break;
                    case "f": _values[parts[0]] = float.Parse(text, inv); break;
                    case "b": _values[parts[0]] = bool.Parse(text); break;
                }
            }
        }

        public IDictionary<string, object> All { get { lock (_values) return new Dictionary<string, object>(_values); } }
        public bool Contains(string key) { lock (_values) return _values.ContainsKey(key); }
        private T Read<T>(string key, T def)
        {
            lock (_values)
            {
                if (!_values.TryGetValue(key, out var v)) return def;
                if (v is T t) return t;
                throw new Java.Lang.ClassCastException(v.GetType().Name + " cannot be cast to " + typeof(T).Name);
            }
        }
        public string GetString(string key, string defValue) => Read(key, defValue);
        public int GetInt(string key, int defValue) => Read(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Read(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        private void Write(Dictionary<string, object> changes, HashSet<string> removed, bool clear)
        {
            lock (_values)
            {
                if (clear) _values.Clear();
                foreach (var k in removed) _values.Remove(k);
                foreach (var kv in changes) _values[kv.Key] = kv.Value;
                Directory.CreateDirectory(Path.GetDirectoryName(_path));
                var inv = System.Globalization.CultureInfo.InvariantCulture;
                File.WriteAllLines(_path, _values.Select(kv => kv.Key + "\t" + TypeCode(kv.Value) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, inv))));
            }
        }

        private static string TypeCode(object v) => v is string ? "s" : v is int ? "i" : v is long ? "l" : v is float ? "f" : "b";

        private sealed class Editor : Java.Lang.Object, ISharedPreferencesEditor
        {
            private readonly FileSharedPreferences _owner;
            private readonly Dictionary<string, object> _changes = new Dictionary<string, object>();
            private readonly HashSet<string> _removed = new HashSet<string>();
            private bool _clear;
            public Editor(FileSharedPreferences owner) { _owner = owner; }
            private ISharedPreferencesEditor Put(string key, object value)
            {
                if (value == null) { _changes.Remove(key); _removed.Add(key); }
                else _changes[key] = value;
                return this;
            }
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) { _removed.Add(key); return this; }
            public ISharedPreferencesEditor Clear() { _clear = true; return this; }
            public bool Commit() { _owner.Write(_changes, _removed, _clear); _changes.Clear(); _removed.Clear(); _clear = false; return true; }
            /// <summary>
            /// Apply writes the file at once, as Commit does, unlike Android, where apply changes
            /// memory at once and writes to disk in the background.
            /// </summary>
            public void Apply() => Commit();
        }
    }

    public class ContentResolver : Java.Lang.Object
    {
        private readonly List<(Android.Net.Uri uri, Android.Database.ContentObserver observer)> _observers = new List<(Android.Net.Uri, Android.Database.ContentObserver)>();
        /// <summary>Asks another app's content provider; the stand-in device has no other apps installed, so (as Android does for an unknown provider) the answer is null.</summary>
        public Android.Database.ICursor Query(Android.Net.Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder) => null;
        /// <summary>
        /// notifyForDescendents is ignored in this stub; Android uses it to decide whether changes
        /// to URIs below the registered one reach the observer.
        /// </summary>
        public void RegisterContentObserver(Android.Net.Uri uri, bool notifyForDescendents, Android.Database.ContentObserver observer) { lock (_observers) _observers.Add((uri, observer)); }
        public void UnregisterContentObserver(Android.Database.ContentObserver observer) { lock (_observers) _observers.RemoveAll(o => o.observer == observer); }
    }

    /// <summary>android.content.Context: the stand-in device's services, files, preferences and broadcasts.</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string AudioService = "audio";
        public const string NotificationService = "notification";
        public const string AlarmService = "alarm";
        public const string TelephonyService = "phone";
        public const string ConnectivityService = "connectivity";
        public const string WifiService = "wifi";
        public const string VibratorService = "vibrator";
        public const string SensorService = "sensor";
        public const string InputMethodService = "input_method";
        public const string WindowService = "window";

        public abstract Context ApplicationContext { get; }
        public virtual Context BaseContext => this;
        public virtual string PackageName => Android.App.Application.DevicePackageName;
        public virtual Android.Content.PM.PackageManager PackageManager => Android.Content.PM.PackageManager.Instance;
        public virtual Android.Content.Res.Resources Resources => Android.Content.Res.Resources.System;
        public virtual ContentResolver ContentResolver => Android.App.Application.DeviceContentResolver;
        public virtual Android.Content.PM.ApplicationInfo ApplicationInfo => PackageManager.GetApplicationInfo(PackageName, 0);
        public virtual Java.IO.File FilesDir => Dir("files");
        public virtual Java.IO.File CacheDir => Dir("cache");
        public virtual Java.IO.File ExternalCacheDir => ExternalDir("cache");
        public virtual Java.IO.File GetExternalFilesDir(string type) => ExternalDir(type == null ? "files" : Path.Combine("files", type));

        private Java.IO.File Dir(string name) { var f = new Java.IO.File(Path.Combine(Android.App.Application.DeviceStorage("data"), PackageName, name)); f.Mkdirs(); return f; }
        private Java.IO.File ExternalDir(string name) { var f = new Java.IO.File(Path.Combine(Android.App.Application.DeviceStorage("sdcard"), "Android", "data", PackageName, name)); f.Mkdirs(); return f; }

        /// <summary>
        /// The file is named ".prefs" and holds text lines, where Android keeps each preferences
        /// file as XML under shared_prefs.
        /// </summary>
        public virtual ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode) =>
            FileSharedPreferences.Get(Path.Combine(Android.App.Application.DeviceStorage("data"), PackageName, "shared_prefs", name + ".prefs"));

        public virtual Java.Lang.Object GetSystemService(string name) => Android.App.Application.SystemService(name, this);

        /// <summary>
        /// Always null in this stub; Android returns the first sticky broadcast that matches the
        /// filter, when one exists.
        /// </summary>
        public virtual Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter) { Android.App.Application.Broadcasts.Register(receiver, filter); return null; }
        public virtual void UnregisterReceiver(BroadcastReceiver receiver)
        {
            if (!Android.App.Application.Broadcasts.Unregister(receiver)) throw new Java.Lang.IllegalArgumentException("Receiver not registered: " + receiver);
        }
        public virtual void SendBroadcast(Intent intent) => Android.App.Application.Broadcasts.Send(this, intent, false);
        /// <summary>
        /// receiverPermission is ignored here, unlike Android, which delivers an ordered broadcast
        /// only to receivers holding that permission.
        /// </summary>
        public virtual void SendOrderedBroadcast(Intent intent, string receiverPermission) => Android.App.Application.Broadcasts.Send(this, intent, true);

        /// <summary>
        /// The flags are ignored in this stub; on Android a bind without AutoCreate does not create
        /// a service that is not already running.
        /// </summary>
        public virtual bool BindService(Intent service, IServiceConnection connection, Bind flags) => Android.App.Application.Services.Bind(this, service, connection);
        public virtual void UnbindService(IServiceConnection connection) => Android.App.Application.Services.Unbind(connection);
        public virtual ComponentName StartService(Intent service) => Android.App.Application.Services.Start(this, service);

        /// <summary>
        /// The intent is only added to a list: no activity starts, and an intent that nothing
        /// matches raises no ActivityNotFoundException, unlike Android.
        /// </summary>
        public virtual void StartActivity(Intent intent) => Android.App.Application.StartedActivities.Add(intent);
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper() { }
        protected ContextWrapper(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base() { }
        public override Context ApplicationContext => Android.App.Application.Context ?? this;
    }
}

namespace Java.Lang
{
    public class ClassCastException : RuntimeException
    {
        public ClassCastException(string message) : base(message) { }
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags { Activities = 1, Configurations = 0x4000, MetaData = 128 }


    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Sensor = 4, SensorLandscape = 6, SensorPortrait = 7, ReverseLandscape = 8 }

    [Flags]
    public enum ConfigChanges { Orientation = 128, KeyboardHidden = 32, ScreenSize = 1024 }

    public class ApplicationInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string SourceDir { get; set; }
        public Android.OS.BuildVersionCodes TargetSdkVersion { get; set; } = Android.OS.BuildVersionCodes.Lollipop;
        public Android.OS.Bundle MetaData { get; set; } = new Android.OS.Bundle();
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public string VersionName { get; set; }
        public int VersionCode { get; set; }
        public ApplicationInfo ApplicationInfo { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public string ServicePackage { get; set; }
    }

    /// <summary>The stand-in device's package manager: it knows the app (its APK at Application.DeviceApkPath) and the services
    /// installed with Application.Services.Install (Google Play's billing one is not there unless installed).</summary>
    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Instance = new PackageManager();

        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Android.App.Application.DevicePackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo
            {
                PackageName = packageName, VersionName = Android.App.Application.DeviceVersionName, VersionCode = Android.App.Application.DeviceVersionCode,
                ApplicationInfo = GetApplicationInfo(packageName, 0),
            };
        }

        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags)
        {
            if (packageName != Android.App.Application.DevicePackageName) throw new NameNotFoundException(packageName);
            return Android.App.Application.DeviceApplicationInfo;
        }

        /// <summary>
        /// packageName is ignored here, so any name gives the app's installer, where Android throws
        /// IllegalArgumentException for a package that is not installed.
        /// </summary>
        public string GetInstallerPackageName(string packageName) => Android.App.Application.DeviceInstaller;

        public IList<ResolveInfo> QueryIntentServices(Intent intent, PackageInfoFlags flags) =>
            Android.App.Application.Services.Resolve(intent).Select(p => new ResolveInfo { ServicePackage = p }).ToList();

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            if (packageName != Android.App.Application.DevicePackageName || Android.App.Application.LauncherActivity == null) return null;
            return new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetClassName(packageName, Android.App.Application.LauncherActivity);
        }

        /// <summary>
        /// Any name gives an empty drawable in this stub; Android throws NameNotFoundException for
        /// a package that is not installed.
        /// </summary>
        public Android.Graphics.Drawables.Drawable GetApplicationIcon(string packageName) => new Android.Graphics.Drawables.Drawable();
    }
}

namespace Android.Content.Res
{
    public enum Orientation { Portrait = 1, Landscape = 2 }

    public class Configuration : Java.Lang.Object
    {
        public Orientation Orientation { get; set; } = Orientation.Portrait;
    }

    /// <summary>The app's resources: identifiers come from the app's Resource class.</summary>
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();

        /// <summary>The id of a resource by name, from the app's Resource class (its nested Drawable, Id, Layout... classes); 0 if none.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            // defPackage is ignored and name is looked up only as a bare field name; Android also
            // accepts a full "package:type/name" in name.
            var group = Android.Runtime.ResourceIdManager.AppDesigner?.GetNestedTypes().FirstOrDefault(t => string.Equals(t.Name, defType, StringComparison.OrdinalIgnoreCase));
            var field = group?.GetField(name, global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Static);
            return field != null && field.FieldType == typeof(int) ? (int)field.GetValue(null) : 0;
        }
    }
}
