using System;
using System.IO;
using Android.OS;
using Net.Hockeyapp.Android;
using Renvatra.Tests.Bootstrap;
using Xunit;

namespace Renvatra.Tests.Android
{
    // The crash handler GoogleMainActivity joins at its creation, as an exception of the main thread reaches it.
    [Collection("Android device")]
    public class CrashReportingTests : AppShell
    {
        [Fact]
        public void An_exception_of_the_main_thread_is_kept_as_a_crash_report()
        {
            new Handler().Post(() => throw new InvalidOperationException("reels jammed"));

            _host.Pump();

            Assert.Contains(Directory.GetFiles(CrashManager.TracesDir, "*.stacktrace"), report => File.ReadAllText(report).Contains("reels jammed"));
        }
    }
}
