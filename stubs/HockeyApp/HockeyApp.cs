// Stand-in for the HockeyApp crash reporting SDK (Net.Hockeyapp.Android, HockeyApp.TraceWriter): crash traces are written to
// files under the app's files dir; "uploading" keeps them for the start program to print; nothing leaves the device.
using System;
using System.Collections.Generic;
using System.IO;
using Android.App;

namespace Net.Hockeyapp.Android
{
    public abstract class CrashManagerListener : Java.Lang.Object
    {
        public virtual bool IgnoreDefaultHandler() => false;
        public virtual bool ShouldAutoUploadCrashes() => false;
        public virtual string Contact => null;
        public virtual string Description => null;
    }

    public static class CrashManager
    {
        public static string AppId { get; private set; }
        public static CrashManagerListener Listener { get; private set; }
        public static string TracesDir { get; private set; }
        public static readonly List<string> Uploaded = new List<string>();

        public static void Register(Activity activity, string appIdentifier, CrashManagerListener listener)
        {
            AppId = appIdentifier;
            Listener = listener;
            TracesDir = Path.Combine(activity.FilesDir.AbsolutePath, "hockeyapp");
            Directory.CreateDirectory(TracesDir);
            // Without auto upload the stored traces are left alone, while the SDK asks the user
            // whether to send them.
            if (listener != null && listener.ShouldAutoUploadCrashes()) UploadTraces();
        }

        internal static void UploadTraces()
        {
            if (TracesDir == null) return;
            foreach (var file in Directory.GetFiles(TracesDir, "*.stacktrace"))
            {
                // Each trace goes into Uploaded before its file is deleted, while the SDK posts it
                // to the HockeyApp server.
                lock (Uploaded) Uploaded.Add(File.ReadAllText(file) + "\n" + Listener?.Contact + "\n" + Listener?.Description);
                File.Delete(file);
            }
        }
    }

    public static class TraceWriter
    {
        private static CrashManagerListener _listener;
        private static string _header;

        public static void InitializeConstants() => _header = "Package: " + global::Android.App.Application.DevicePackageName + "\nAndroid: " + global::Android.OS.Build.VERSION.Release + "\nModel: " + global::Android.OS.Build.Model + "\n";
        public static void Initialize(CrashManagerListener listener) => _listener = listener;

        public static void WriteTrace(object exception, bool isManagedException, bool fatal, string tag)
        {
            if (CrashManager.TracesDir == null) return;
            File.WriteAllText(Path.Combine(CrashManager.TracesDir, Guid.NewGuid().ToString("N") + ".stacktrace"),
                _header + "Date: " + DateTime.UtcNow.ToString("R") + "\n" + (fatal ? "Fatal" : "Handled") + (tag != null ? " [" + tag + "]" : "") + "\n\n" + exception);
        }
    }
}
