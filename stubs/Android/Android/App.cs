// Stand-in for Android.App (Mono.Android): Application (which also holds the stand-in device: its storage, broadcasts,
// services, notifications), Activity with its lifecycle, dialogs that log and can be answered, pending intents, alarms, services.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [Flags]
    public enum PendingIntentFlags { OneShot = 0x40000000, CancelCurrent = 0x10000000, UpdateCurrent = 0x08000000 }

    public enum AlarmType { Rtc = 1 }

    [Flags]
    public enum NotificationDefaults { Sound = 1, Vibrate = 2 }

    public enum NotificationPriority { Max = 2 }

    [Flags]
    public enum NotificationFlags { AutoCancel = 16 }

    public enum DialogButtonType { Positive = -1, Negative = -2 }

    /// <summary>The stand-in device's services: names bound by intent action/package; an installed service is a factory of its binder.</summary>
    public sealed class DeviceServices
    {
        private readonly Dictionary<string, Func<Intent, IBinder>> _installed = new Dictionary<string, Func<Intent, IBinder>>();
        private readonly List<IServiceConnection> _bound = new List<IServiceConnection>();
        public readonly List<Intent> Started = new List<Intent>();

        private static string Key(string action, string package) => action + "@" + package;

        /// <summary>Installs a service on the device (e.g. Google Play's billing) answering intents with this action and package.</summary>
        public void Install(string action, string package, Func<Intent, IBinder> binder) { lock (_installed) _installed[Key(action, package)] = binder; }

        internal IEnumerable<string> Resolve(Intent intent) { lock (_installed) return _installed.ContainsKey(Key(intent.Action, intent.Package)) ? new[] { intent.Package } : new string[0]; }

        internal bool Bind(Context context, Intent intent, IServiceConnection connection)
        {
            Func<Intent, IBinder> factory;
            lock (_installed) if (!_installed.TryGetValue(Key(intent.Action, intent.Package), out factory)) return false;
            lock (_bound) _bound.Add(connection);
            var name = new ComponentName(intent.Package, intent.Action);
            new Handler().Post(() => connection.OnServiceConnected(name, factory(intent)));
            return true;
        }

        internal void Unbind(IServiceConnection connection)
        {
            lock (_bound) if (!_bound.Remove(connection)) throw new Java.Lang.IllegalArgumentException("Service not registered: " + connection);
        }

        /// <summary>Starts the intent's service: an IntentService of the app gets the intent on the main queue.</summary>
        internal ComponentName Start(Context context, Intent intent)
        {
            lock (Started) Started.Add(intent);
            var type = intent.Component == null ? null : FindType(intent.Component.ClassName);
            // Only an IntentService of the app with a parameterless constructor runs. Any other
            // started service is just recorded in Started and gets null, unlike Android, which
            // would start any declared Service.
            if (type == null || !typeof(IntentService).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null) return null;
            var service = (IntentService)Activator.CreateInstance(type);
            var copy = new Intent(intent);
            // Each start makes a new instance, created and destroyed around the one intent.
            // OnHandleIntent runs on the main queue, unlike Android, where an IntentService
            // handles intents on its own worker thread.
            new Handler().Post(() => { service.OnCreate(); service.HandleStartedIntent(copy); service.OnDestroy(); });
            return intent.Component;
        }

        internal static Type FindType(string fullName)
        {
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = assembly.IsDynamic ? null : assembly.GetType(fullName, false);
                if (t != null) return t;
            }
            return null;
        }
    }

    /// <summary>Broadcast delivery: receivers registered at run time plus the manifest ones ([BroadcastReceiver] classes with [IntentFilter]).</summary>
    public sealed class DeviceBroadcasts
    {
        private readonly List<(BroadcastReceiver receiver, IntentFilter filter)> _registered = new List<(BroadcastReceiver, IntentFilter)>();
        public readonly List<Intent> Sent = new List<Intent>();

        internal void Register(BroadcastReceiver receiver, IntentFilter filter) { lock (_registered) _registered.Add((receiver, filter)); }
        internal bool Unregister(BroadcastReceiver receiver) { lock (_registered) return _registered.RemoveAll(r => r.receiver == receiver) > 0; }

        internal void Send(Context context, Intent intent, bool ordered)
        {
            lock (Sent) Sent.Add(intent);
            var targets = new List<(int priority, BroadcastReceiver receiver)>();
            lock (_registered) targets.AddRange(_registered.Where(r => r.filter.Matches(intent)).Select(r => (r.filter.Priority, r.receiver)));
            targets.AddRange(ManifestReceivers(intent));
            foreach (var t in targets.OrderByDescending(t => t.priority))
            {
                t.receiver.IsOrderedBroadcast = ordered;
                // Receivers run at once on the sending thread, inside Send, unlike Android, which
                // delivers broadcasts later on the main thread.
                t.receiver.OnReceive(context.ApplicationContext ?? context, intent);
                if (ordered && t.receiver.Aborted) break;
            }
        }

        private static IEnumerable<(int, BroadcastReceiver)> ManifestReceivers(Intent intent)
        {
            var package = Application.DevicePackageName;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (assembly.IsDynamic || assembly.GetName().Name.StartsWith("System")) continue;
                Type[] types;
                try { types = assembly.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var type in types)
                {
                    if (type.IsAbstract || !typeof(BroadcastReceiver).IsAssignableFrom(type) || !type.IsDefined(typeof(BroadcastReceiverAttribute), false)) continue;
                    var filter = type.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>()
                        .FirstOrDefault(f => f.Actions.Any(a => a.Replace("@PACKAGE_NAME@", package) == intent.Action));
                    if (filter != null && type.GetConstructor(Type.EmptyTypes) != null)
                        yield return (filter.Priority, (BroadcastReceiver)Activator.CreateInstance(type));
                }
            }
        }
    }

    public class Application : ContextWrapper
    {
        // The stand-in device. The start program or a test may set these before the app starts.
        public static string DevicePackageName { get; set; } = "com.telrania.renvatra";
        public static string DeviceVersionName { get; set; } = "1.0";
        public static int DeviceVersionCode { get; set; } = 1;
        public static string DeviceInstaller { get; set; } = "com.android.vending";
        public static string LauncherActivity { get; set; }
        /// <summary>Root folder of the device's storage (data/, sdcard/ below it).</summary>
        public static string DeviceRoot { get; set; } = Path.Combine(Path.GetTempPath(), "renvatra-device");
        public static Android.Content.PM.ApplicationInfo DeviceApplicationInfo { get; } = new Android.Content.PM.ApplicationInfo { SourceDir = Path.Combine(Path.GetTempPath(), "renvatra-device", "app", "base.apk") };
        public static DeviceBroadcasts Broadcasts { get; } = new DeviceBroadcasts();
        public static DeviceServices Services { get; } = new DeviceServices();
        public static List<Intent> StartedActivities { get; } = new List<Intent>();
        internal static ContentResolver DeviceContentResolver { get; } = new ContentResolver();
        private static readonly Dictionary<string, Java.Lang.Object> SystemServices = new Dictionary<string, Java.Lang.Object>();

        public static string DeviceStorage(string area) => Path.Combine(DeviceRoot, area);

        /// <summary>Installs the app's package on the device: an APK at DeviceApplicationInfo.SourceDir holding every file of the folder under assets/.</summary>
        public static void InstallPackage(string assetsFolder)
        {
            var apk = DeviceApplicationInfo.SourceDir;
            Directory.CreateDirectory(Path.GetDirectoryName(apk));
            if (File.Exists(apk)) File.Delete(apk);
            using (var zip = global::System.IO.Compression.ZipFile.Open(apk, global::System.IO.Compression.ZipArchiveMode.Create))
            {
                zip.CreateEntry("AndroidManifest.xml");
                if (Directory.Exists(assetsFolder))
                    foreach (var file in Directory.GetFiles(assetsFolder, "*", SearchOption.AllDirectories))
                        global::System.IO.Compression.ZipFileExtensions.CreateEntryFromFile(zip, file, "assets/" + Path.GetRelativePath(assetsFolder, file).Replace('\\', '/'));
            }
        }

        /// <summary>Forgets open preferences (their files stay), as a restart of the app process does.</summary>
        public static void RestartProcess() => FileSharedPreferences.ForgetAll();

        internal static Java.Lang.Object SystemService(string name, Context context)
        {
            lock (SystemServices)
            {
                if (!SystemServices.TryGetValue(name, out var service))
                {
                    switch (name)
                    {
                        case AudioService: service = new Android.Media.AudioManager(); break;
                        case NotificationService: service = new NotificationManager(); break;
                        case AlarmService: service = new AlarmManager(); break;
                        case VibratorService: service = new Vibrator(); break;
                        case SensorService: service = new Android.Hardware.SensorManager(); break;
                        case ConnectivityService: service = new Android.Net.ConnectivityManager(); break;
                        case WifiService: service = new Android.Net.Wifi.WifiManager(); break;
                        case TelephonyService: service = new Android.Telephony.TelephonyManager(); break;
                        case InputMethodService: service = new Android.Views.InputMethods.InputMethodManager(); break;
                        case WindowService: service = new Android.Views.WindowManagerImpl(); break;
                        default: return null;
                    }
                    SystemServices[name] = service;
                }
                return service;
            }
        }

        public static Context Context { get; private set; }

        private readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { Context = this; }
        public Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { Context = this; }

        public override Context ApplicationContext => this;
        public virtual void OnCreate() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (_callbacks) _callbacks.Add(callback); }
        internal void Dispatch(Action<IActivityLifecycleCallbacks> call) { IActivityLifecycleCallbacks[] all; lock (_callbacks) all = _callbacks.ToArray(); foreach (var c in all) call(c); }

        public interface IActivityLifecycleCallbacks : Java.Interop.IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityStarted(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityStopped(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityDestroyed(Activity activity);
        }
    }

    /// <summary>Drives an app's lifecycle, as Android's Instrumentation does; the start program and tests call these.</summary>
    public class Instrumentation : Java.Lang.Object
    {
        public void CallApplicationOnCreate(Application app) { Looper.PrepareMainLooper(); app.OnCreate(); }
        public Activity NewActivity(Type type, Application app, Intent intent)
        {
            Looper.PrepareMainLooper();
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Attach(app, intent);
            return activity;
        }
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.PerformCreate(icicle);
        public void CallActivityOnStart(Activity activity) => activity.PerformStart();
        public void CallActivityOnResume(Activity activity) => activity.PerformResume();
        public void CallActivityOnPause(Activity activity) => activity.PerformPause();
        public void CallActivityOnStop(Activity activity) => activity.PerformStop();
        public void CallActivityOnDestroy(Activity activity) => activity.PerformDestroy();
        public void CallActivityOnNewIntent(Activity activity, Intent intent) => activity.PerformNewIntent(intent);
        public void CallActivityOnBackPressed(Activity activity) => activity.OnBackPressed();
    }

    public class Activity : ContextWrapper
    {
        private Application _application;
        private bool _finished;

        public Activity() { }

        internal void Attach(Application application, Intent intent) { _application = application; Intent = intent; }

        public Application Application => _application ?? (Application)Application.Context;
        public override Context ApplicationContext => (Context)Application ?? this;
        public Intent Intent { get; set; }
        public Android.Views.Window Window { get; } = new Android.Views.Window();
        public Android.Views.IWindowManager WindowManager => (Android.Views.IWindowManager)GetSystemService(WindowService);
        public ComponentName ComponentName => new ComponentName(PackageName, GetType().FullName);
        public Android.Content.PM.ScreenOrientation RequestedOrientation { get; set; }
        public bool IsFinishing => _finished;
        /// <summary>The audio stream the hardware volume keys change while this activity is shown.</summary>
        public Android.Media.Stream VolumeControlStream { get; set; }
        /// <summary>
        /// Only marks the activity as finishing. Unlike Android, it doesn't pause, stop or destroy
        /// it; those steps happen only through the Instrumentation calls.
        /// </summary>
        public void Finish() => _finished = true;
        /// <summary>
        /// The argument is ignored, unlike Android, where false keeps key events from reaching the
        /// activity.
        /// </summary>
        public void TakeKeyEvents(bool get) { }
        public void SetContentView(Android.Views.View view) => Window.SetContentView(view);

        internal void PerformCreate(Bundle b) => OnCreate(b);
        internal void PerformStart() => OnStart();
        internal void PerformResume() { OnResume(); OnWindowFocusChanged(true); }
        internal void PerformPause() { OnWindowFocusChanged(false); OnPause(); }
        internal void PerformStop() => OnStop();
        internal void PerformDestroy() => OnDestroy();
        internal void PerformNewIntent(Intent intent) => OnNewIntent(intent);

        protected virtual void OnCreate(Bundle savedInstanceState) => Application?.Dispatch(c => c.OnActivityCreated(this, savedInstanceState));
        protected virtual void OnStart() => Application?.Dispatch(c => c.OnActivityStarted(this));
        protected virtual void OnResume() => Application?.Dispatch(c => c.OnActivityResumed(this));
        protected virtual void OnPause() => Application?.Dispatch(c => c.OnActivityPaused(this));
        protected virtual void OnStop() => Application?.Dispatch(c => c.OnActivityStopped(this));
        protected virtual void OnDestroy() => Application?.Dispatch(c => c.OnActivityDestroyed(this));
        protected virtual void OnSaveInstanceState(Bundle outState) => Application?.Dispatch(c => c.OnActivitySaveInstanceState(this, outState));
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnWindowFocusChanged(bool hasFocus) { }
        public virtual bool OnTouchEvent(Android.Views.MotionEvent e) => false;
        public virtual bool DispatchKeyEvent(Android.Views.KeyEvent e) => false;

        public override void StartActivity(Intent intent) => base.StartActivity(intent);

        /// <summary>Runs the pending intent's target (e.g. a store's purchase screen); its answer comes back through OnActivityResult
        /// on the main queue. A target nobody answers for is closed by the user: Result.Canceled.</summary>
        public void StartIntentSenderForResult(IntentSender intent, int requestCode, Intent fillInIntent, ActivityFlags flagsMask, ActivityFlags flagsValues, int extraFlags)
        {
            var target = new Intent(intent.Owner.Intent);
            if (fillInIntent != null) target.PutExtras(fillInIntent);
            DeliverResult(requestCode, PendingIntent.Answer(target));
        }

        private void DeliverResult(int requestCode, (Result result, Intent data) answer) =>
            new Handler().Post(() => OnActivityResult(requestCode, answer.result, answer.data));
    }

    public class PendingIntent : Java.Lang.Object, IParcelable
    {
        private static readonly Dictionary<string, Func<Intent, (Result, Intent)>> Answerers = new Dictionary<string, Func<Intent, (Result, Intent)>>();

        private PendingIntent(Intent intent, int requestCode) { Intent = intent; RequestCode = requestCode; }
        internal Intent Intent { get; }
        internal int RequestCode { get; }
        public IntentSender IntentSender => new IntentSender(this);

        /// <summary>
        /// The flags are ignored, so UpdateCurrent, CancelCurrent and OneShot change nothing here,
        /// unlike Android.
        /// </summary>
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent, requestCode);
        public static PendingIntent GetService(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent(intent, requestCode);

        /// <summary>Registers what a screen outside the app (keyed by the intent's action) answers when started for a result.</summary>
        public static void SetAnswerer(string action, Func<Intent, (Result, Intent)> answerer) { lock (Answerers) Answerers[action] = answerer; }

        internal static (Result, Intent) Answer(Intent intent)
        {
            Func<Intent, (Result, Intent)> answerer = null;
            lock (Answerers) if (intent.Action != null) Answerers.TryGetValue(intent.Action, out answerer);
            return answerer != null ? answerer(intent) : (Result.Canceled, null);
        }

        public override bool Equals(object obj) => obj is PendingIntent p && p.RequestCode == RequestCode && p.Intent.Component?.ClassName == Intent.Component?.ClassName && p.Intent.Action == Intent.Action;
        public override int GetHashCode() => RequestCode;
    }

    public class AlarmManager : Java.Lang.Object
    {
        public readonly Dictionary<PendingIntent, long> Scheduled = new Dictionary<PendingIntent, long>();
        /// <summary>
        /// Only records the trigger time. The alarm never fires in this stub, unlike Android.
        /// </summary>
        public void Set(AlarmType type, long triggerAtMillis, PendingIntent operation) { lock (Scheduled) Scheduled[operation] = triggerAtMillis; }
        public void Cancel(PendingIntent operation) { lock (Scheduled) Scheduled.Remove(operation); }
    }

    public class Notification : Java.Lang.Object
    {
        public Notification() { }
        public Notification(int icon, string tickerText) { Icon = icon; TickerText = tickerText; When = Java.Lang.JavaSystem.CurrentTimeMillis(); }
        public void SetLatestEventInfo(Context context, string contentTitle, string contentText, PendingIntent contentIntent)
        {
            ContentTitle = contentTitle; ContentText = contentText; ContentIntent = contentIntent;
        }
        public NotificationDefaults Defaults { get; set; }
        public NotificationFlags Flags { get; set; }
        public int Priority { get; set; }
        public int Icon { get; set; }
        public string TickerText { get; set; }
        public string ContentText { get; set; }
        public string ContentTitle { get; set; }
        public Android.Net.Uri Sound { get; set; }
        public PendingIntent ContentIntent { get; set; }
        /// <summary>The intent the notification opens when tapped (read from ContentIntent).</summary>
        public Intent ContentIntentTarget => ContentIntent?.Intent;
        public Android.Widget.RemoteViews ContentView { get; set; }
        public Android.Widget.RemoteViews BigContentView { get; set; }
        public long When { get; set; }
    }

    public class NotificationManager : Java.Lang.Object
    {
        public readonly Dictionary<int, Notification> Active = new Dictionary<int, Notification>();
        public void Notify(int id, Notification notification) { lock (Active) Active[id] = notification; Android.Util.Log.Info("NotificationManager", "notify #" + id + ": " + notification.ContentText); }
        public void Cancel(int id) { lock (Active) Active.Remove(id); }
        public void CancelAll() { lock (Active) Active.Clear(); }
    }

    public abstract class Service : ContextWrapper
    {
        public override Context ApplicationContext => Application.Context ?? this;
        public virtual void OnCreate() { }
        public virtual void OnDestroy() { }
    }

    public abstract class IntentService : Service
    {
        protected IntentService() { }
        /// <summary>
        /// The name is ignored; Android uses it to name the service's worker thread.
        /// </summary>
        protected IntentService(string name) { }
        protected abstract void OnHandleIntent(Intent intent);
        /// <summary>What the OS does with a started intent service: hands it the intent.</summary>
        public void HandleStartedIntent(Intent intent) => OnHandleIntent(intent);
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        public static readonly List<Dialog> Showing = new List<Dialog>();
        public bool IsShowing { get; private set; }
        public event EventHandler DismissEvent;
        public virtual void Show() { IsShowing = true; lock (Showing) Showing.Add(this); Android.Util.Log.Info("Dialog", Describe()); }
        public void Dismiss() { if (!IsShowing) return; IsShowing = false; lock (Showing) Showing.Remove(this); DismissEvent?.Invoke(this, EventArgs.Empty); }
        protected virtual string Describe() => GetType().Name + " shown";
    }

    /// <summary>An alert dialog: Show logs its title, message and buttons; Answer(button) is the user pressing one.</summary>
    public class AlertDialog : Dialog
    {
        private readonly Builder _b;
        private AlertDialog(Builder b) { _b = b; }
        public string Title => _b.Title;
        public string Message => _b.Message;
        protected override string Describe() => "AlertDialog '" + Title + "': " + Message + " [" + _b.PositiveText + "/" + _b.NegativeText + "]";

        public void Answer(DialogButtonType button)
        {
            Dismiss();
            var which = (int)button;
            switch (button)
            {
                case DialogButtonType.Positive: _b.PositiveHandler?.Invoke(this, new DialogClickEventArgs(which)); break;
                case DialogButtonType.Negative: _b.NegativeListener?.OnClick(this, which); break;
            }
        }

        public class Builder : Java.Lang.Object
        {
            internal string Title, Message, PositiveText, NegativeText;
            internal bool Cancelable = true;
            internal EventHandler<DialogClickEventArgs> PositiveHandler;
            internal IDialogInterfaceOnClickListener NegativeListener;
            public Builder(Context context) { }
            public Builder SetTitle(string title) { Title = title; return this; }
            public Builder SetMessage(string message) { Message = message; return this; }
            public Builder SetCancelable(bool cancelable) { Cancelable = cancelable; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { PositiveText = text; PositiveHandler = handler; return this; }
            public Builder SetNegativeButton(string text, IDialogInterfaceOnClickListener listener) { NegativeText = text; NegativeListener = listener; return this; }
            public AlertDialog Create() => new AlertDialog(this);
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Name { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool Debuggable { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { SingleTask = 2 }
}

namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class BroadcastReceiverAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
        public string Permission { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public int Priority { get; set; }
    }
}
