/*
 * Installs crash reporting and global exception logging for the app. Initialize reads the
 * installer package name, registers the HockeyApp crash manager with an auto-upload listener, and
 * prepares TraceWriter with that listener. It then hooks three unhandled-exception sources. The
 * listener builds each report's description from the installer name, the latest log line and
 * recent HTTP responses.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Runtime;
using Net.Hockeyapp.Android;
using SYDENOR.Common.Http;
using BRITEVEX.Shared.ApiCommunication;
using BRITEVEX.Arena.Dev;
using XLog;

namespace BRITEVEX.Android.Common
{
    public static class AndroidCrashHandler
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("AndroidCrashHandler");

        /// <summary>
        /// Stays null if the lookup fails or returns nothing; the report then shows SIDE_LOADED.
        /// </summary>
        private static string InstallerPackageName;

        /// <summary>
        ///     DO NOT remove hockeyAppId parameter, DO NOT replace with HockeyApp.NET.Attributes like [assembly: HockeyApp(appId = "&lt;guid&gt;")]
        /// </summary>
        public static void Initialize(Activity activity, string hockeyAppId)
        {
            // A failed lookup is only logged, so crash reporting is still registered.
            try
            {
                InstallerPackageName = activity.ApplicationContext.PackageManager.GetInstallerPackageName(activity.ApplicationContext.PackageName);
            }
            catch (Exception e)
            {
                Log.Warn("Failed to retrieve installer package name.", e); 
            }

            var listener = new AutosendCrashManagerListener();
            CrashManager.Register(activity, hockeyAppId, listener);
            // TraceWriter constants are initialized before the listener is attached.
            TraceWriter.InitializeConstants();
            TraceWriter.Initialize(listener);
            // Setting Handled to true keeps the Android runtime from treating the exception as
            // unhandled after it is logged and stored.
            AndroidEnvironment.UnhandledExceptionRaiser += (sender, args) =>
            {
                Log.Fatal(string.Format("AndroidEnvironment.UnhandledExceptionRaiser. UtcNow is {0:s}.", DateTime.UtcNow), args.Exception);
                StoreException(args.Exception);
                args.Handled = true;
                LogManager.Default.Flush();
            };
            // The exception object is stored even when it is not an Exception; the log then
            // receives null as the exception.
            AppDomain.CurrentDomain.UnhandledException += (sender, args) =>
            {
                Log.Fatal(string.Format("AppDomain.CurrentDomain.UnhandledException. UtcNow is {0:s}.", DateTime.UtcNow), args.ExceptionObject as Exception);
                StoreException(args.ExceptionObject);
                LogManager.Default.Flush();
            };
            // Unobserved task exceptions are only logged: not stored, not flushed, not marked
            // observed.
            TaskScheduler.UnobservedTaskException += (sender, args) =>
            {
                Log.Fatal(string.Format("TaskScheduler.UnobservedTaskException. UtcNow is {0:s}.", DateTime.UtcNow), args.Exception);
            };
        }

        /// <summary>
        /// The typed overload is used for Exception instances, the object overload for other
        /// values, and null is ignored.
        /// </summary>
        private static void StoreException(object exceptionObject)
        {
            if (exceptionObject is Exception)
            {
                TraceWriter.WriteTrace((Exception) exceptionObject, true, true, null);
            }
            else if (exceptionObject != null)
            {
                TraceWriter.WriteTrace(exceptionObject, true, true, null);
            }
        }

        private class AutosendCrashManagerListener : CrashManagerListener
        {
            /// <summary>
            /// Returning true here and from ShouldAutoUploadCrashes sends saved crashes without
            /// prompting.
            /// </summary>
            public override bool IgnoreDefaultHandler()
            {
                return true;
            }

            public override bool ShouldAutoUploadCrashes()
            {
                return true;
            }

            public override string Contact
            {
                // Only the Revision part of the executing assembly's version is reported.
                get { return "Ver: " + Assembly.GetExecutingAssembly().GetName().Version.Revision; }
            }

            public override string Description
            {
                get
                {
                    var description = string.Format("Package Installer Name: {0}\r\n\r\n", InstallerPackageName ?? "SIDE_LOADED");
                    var lastMessage = LogProvider.GetLogs(1).FirstOrDefault() ?? "";
                    lastMessage = lastMessage + "\r\nLastResponses:\r\n" + HttpResponseHolder.GetLastResponses();
                    // Keeps the tail of the message, starting at index max(message length minus
                    // 65519 minus description length, 0). With a 40-character description and a
                    // 70000-character message, it starts at 4441 and keeps 65559 characters;
                    // shorter messages are kept whole.
                    var leng = Math.Max(lastMessage.Length - 65519 - description.Length, 0);
                    lastMessage = lastMessage.Substring(leng);
                    return description + lastMessage;
                }
            }
        }
    }
}
