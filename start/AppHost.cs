/*
 * Hosts the Android game application in the current process. It lays out a device folder, writes
 * and installs an asset package, and points server settings at a GameServer. It then creates the
 * application and activity by type name and drives their lifecycle through Instrumentation. Queued
 * work runs on the main Looper, which Pump drains; RunFrames and RunUntil keep pumping until a
 * condition is met or a timeout passes. Touch, Back and Answer use Activity directly, so Start
 * must come first. Close ends the lifecycle once, and Dispose also disposes the server if this
 * host created it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Views;
using Evtero;
using Evtero.Android;
using Renvatra.Stubs.Server;

namespace Renvatra.Start
{
    public class AppHost : IDisposable
    {
        public const string ApplicationTypeName = "BRITEVEX.Android.GoogleMainApplication";
        public const string ActivityTypeName = "BRITEVEX.Android.GoogleMainActivity";

        /// <summary>
        /// The activity's non-public _game field, read by reflection to back the Game property.
        /// </summary>
        private static readonly FieldInfo GameField = typeof(AndroidActivity).GetField("_game", BindingFlags.Instance | BindingFlags.NonPublic);

        private readonly Instrumentation _instrumentation = new Instrumentation();
        /// <summary>
        /// Counts touches; Touch uses it modulo 10 as the pointer id, so ids cycle from 0 to 9.
        /// </summary>
        private int _touchId;

        /// <summary>
        /// True when no server was passed in, in which case this host starts and disposes its own.
        /// </summary>
        private readonly bool _ownServer;

        public AppHost(string deviceRoot = null, GameServer server = null)
        {
            // Without a given root, each host gets a fresh temp folder named with a GUID, so
            // separate hosts do not share files.
            DeviceRoot = deviceRoot ?? Path.Combine(Path.GetTempPath(), "renvatra-start-" + Guid.NewGuid().ToString("N"));
            Server = server;
            _ownServer = server == null;
        }

        public string DeviceRoot { get; }

        public GameServer Server { get; private set; }

        public Application App { get; private set; }

        public AndroidActivity Activity { get; private set; }

        public Game Game => Activity == null ? null : (Game)GameField.GetValue(Activity);

        public bool IsClosed { get; private set; }

        public void Start()
        {
            if (_ownServer)
            {
                Server = new GameServer().Start();
                Server.Served += (path, status) => Console.WriteLine("[server] " + path + " -> " + status);
                Console.WriteLine("[start] game server on " + Server.BaseUrl);
            }

            Application.DeviceRoot = DeviceRoot;
            Directory.CreateDirectory(DeviceRoot);
            var files = Path.Combine(Application.DeviceStorage("data"), Application.DevicePackageName, "files");
            var xdg = Path.Combine(DeviceRoot, "xdg");
            Directory.CreateDirectory(files);
            Directory.CreateDirectory(xdg);
            // Writes an XDG user-dirs file that maps the documents folder to the app's files
            // directory, and the next line points XDG_CONFIG_HOME at the folder holding it.
            File.WriteAllText(Path.Combine(xdg, "user-dirs.dirs"), "XDG_DOCUMENTS_DIR=\"" + files + "\"\n");
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", xdg);
            Application.DeviceApplicationInfo.SourceDir = Path.Combine(DeviceRoot, "app", "base.apk");
            // The package is written into the assets folder and then installed from that same
            // folder, so the write must finish first.
            Package.Write(Path.Combine(DeviceRoot, "assets"));
            Application.InstallPackage(Path.Combine(DeviceRoot, "assets"));
            ServerSettings.PointAt(Server, files);

            var assembly = typeof(AndroidActivity).Assembly;
            // Both types are looked up by name in the assembly that defines AndroidActivity; Find
            // throws if either is missing.
            var appType = Find(assembly, ApplicationTypeName);
            var activityType = Find(assembly, ActivityTypeName);

            // Created through the JNI handle constructor with a zero handle and DoNotTransfer,
            // then given its OnCreate call before any activity exists.
            App = (Application)Activator.CreateInstance(appType, IntPtr.Zero, Android.Runtime.JniHandleOwnership.DoNotTransfer);
            _instrumentation.CallApplicationOnCreate(App);

            // LauncherActivity is set before the activity is created. Create, start and resume
            // then run in Android's order, and one Pump runs the work they queued.
            Application.LauncherActivity = activityType.FullName;
            Activity = (AndroidActivity)_instrumentation.NewActivity(activityType, App, new Intent(Intent.ActionMain));
            _instrumentation.CallActivityOnCreate(Activity, null);
            _instrumentation.CallActivityOnStart(Activity);
            _instrumentation.CallActivityOnResume(Activity);
            Pump();
        }

        private static Type Find(Assembly assembly, string name)
        {
            var type = assembly.GetType(name);
            if (type == null)
            {
                throw new InvalidOperationException(name + " is not in the build");
            }
            return type;
        }

        public int Pump()
        {
            // Returns RunPending's result; RunUntil treats 0 as idle and sleeps for 1 ms.
            return Looper.MainLooper.RunPending();
        }

        public long RunFrames(int frames, int timeoutMs = 60000)
        {
            // Counts frames from the current FrameUid: with a start of 120 and frames set to 2, it
            // waits until FrameUid reaches 122. It returns the frames actually advanced, which can
            // be fewer if the timeout passes.
            long start = Game?.FrameUid ?? 0;
            RunUntil(() => Game != null && Game.FrameUid - start >= frames, timeoutMs);
            return (Game?.FrameUid ?? 0) - start;
        }

        public bool RunUntil(Func<bool> condition, int timeoutMs)
        {
            // The condition is checked before each pump, so a condition that is already true
            // returns at once; false means the deadline passed first.
            var until = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (!condition())
            {
                if (DateTime.UtcNow > until)
                {
                    return false;
                }
                if (Pump() == 0)
                {
                    Thread.Sleep(1);
                }
            }
            return true;
        }

        public void Touch(float x, float y)
        {
            // Down and Up use the same id and position, 80 ms apart in event time. Two frames are
            // run after each event, with each wait capped at 2 seconds.
            int id = _touchId++ % 10;
            long time = System.Environment.TickCount64;
            Activity.OnTouchEvent(new MotionEvent(MotionEventActions.Down, (id, x, y)) { EventTime = time });
            RunFrames(2, 2000);
            Activity.OnTouchEvent(new MotionEvent(MotionEventActions.Up, (id, x, y)) { EventTime = time + 80 });
            RunFrames(2, 2000);
        }

        public bool TouchNode(string name)
        {
            // Looks for a visible node with non-zero size, matching by name first and then by
            // text, both ignoring case; the first match in Visible() order wins.
            var node = new ScreenPrinter(Game).Visible().FirstOrDefault(n => n.Bounds.Width > 0 && n.Bounds.Height > 0 && string.Equals(n.Name, name, StringComparison.OrdinalIgnoreCase))
                ?? new ScreenPrinter(Game).Visible().FirstOrDefault(n => n.Bounds.Width > 0 && n.Bounds.Height > 0 && string.Equals(n.Text, name, StringComparison.OrdinalIgnoreCase));
            if (node == null)
            {
                return false;
            }
            // Touches the node's centre after converting game coordinates to screen coordinates.
            var screen = GameToScreen(node.Bounds.X + node.Bounds.Width / 2, node.Bounds.Y + node.Bounds.Height / 2);
            Touch(screen.X, screen.Y);
            return true;
        }

        public (float X, float Y) GameToScreen(float x, float y)
        {
            var cs = Game.Platform.GraphicsDevice.CoordinateSystem;
            var screen = Game.Platform.DefaultGraphicsAdapter.ScreenSize;
            // A zero-sized coordinate system would mean dividing by zero, so the coordinates pass
            // through unchanged.
            if (cs.Width == 0 || cs.Height == 0)
            {
                return (x, y);
            }
            // For example, a coordinate system at (0,0) sized 1024x768 on a 2048x1536 screen maps
            // (100,50) to (200,100).
            return ((x - cs.X) * screen.Width / cs.Width, (y - cs.Y) * screen.Height / cs.Height);
        }

        public void Back()
        {
            _instrumentation.CallActivityOnBackPressed(Activity);
            Pump();
            // If the back press finished the activity, Close runs the rest of the lifecycle.
            if (Activity.IsFinishing)
            {
                Close();
            }
        }

        public AlertDialog ShownDialog
        {
            // Reads under a lock on Dialog.Showing and returns the last AlertDialog in it, or null
            // if there is none.
            get { lock (Dialog.Showing) return Dialog.Showing.OfType<AlertDialog>().LastOrDefault(); }
        }

        /// <summary>
        /// Returns false when no dialog is shown; otherwise answers positive or negative and closes
        /// the host if that finished the activity.
        /// </summary>
        public bool Answer(bool positive)
        {
            var dialog = ShownDialog;
            if (dialog == null)
            {
                return false;
            }
            dialog.Answer(positive ? DialogButtonType.Positive : DialogButtonType.Negative);
            Pump();
            if (Activity.IsFinishing)
            {
                Close();
            }
            return true;
        }

        public void Close()
        {
            // Repeat calls, and calls made before Start created an activity, return without doing
            // anything.
            if (IsClosed || Activity == null)
            {
                return;
            }
            IsClosed = true;
            _instrumentation.CallActivityOnPause(Activity);
            _instrumentation.CallActivityOnStop(Activity);
            _instrumentation.CallActivityOnDestroy(Activity);
            // Pending looper work is run once more after the destroy call.
            Looper.MainLooper.RunPending(true);
        }

        public void Dispose()
        {
            // Close runs first, and the finally block still disposes an owned server if Close
            // throws.
            try
            {
                Close();
            }
            finally
            {
                if (_ownServer)
                {
                    Server?.Dispose();
                }
            }
        }
    }
}
