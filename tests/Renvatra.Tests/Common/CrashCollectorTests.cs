using System;
using System.IO;
using Core.Crashes;
using Core.Storage;
using SYDENOR.Common.Crashes;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class CrashCollectorTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-crashes-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        [Fact]
        public void ReportedExceptionIsStoredUnderVersionPrefixUntilDeleted()
        {
            var storage = new PlatformStorageWithPrefix(new FileSystemDirectory(_root), PlatformStorageWithPrefix.PreparePrefix("1.2.3"));
            var collector = new CrashCollector(storage, new MonoExceptionWriter());
            var reporter = new ExceptionReporter();
            collector.SubscribeOnReporter(reporter);
            collector.SetHandledThreadTypeReader(() => HandledThreadType.Main);

            reporter.ReportException(new AppStackTraceException("BlastIconFreeze", null, "   at Reels.Spin()"));

            var id = Assert.Single(collector.GetCrashIds());
            Assert.StartsWith("123-", id);
            var crash = collector.GetCrash(id);
            Assert.Contains("Thread: Main", crash.Description);
            Assert.Contains("BlastIconFreeze", crash.StackTrace);
            Assert.Contains("at Reels.Spin() (code.cs:1)", crash.StackTrace);

            Assert.True(collector.DeleteCrash(id));
            Assert.Empty(collector.GetCrashIds());
            Assert.Null(collector.GetCrash(id));
        }

        [Fact]
        public void OutOfMemoryReportIsMarkedForTheSendersSecondApp()
        {
            var storage = new PlatformStorageWithPrefix(new FileSystemDirectory(_root), PlatformStorageWithPrefix.PreparePrefix("1.2.3"));
            var collector = new CrashCollector(storage, new MonoExceptionWriter());

            collector.Collect(new InvalidOperationException("load", new OutOfMemoryException()));
            var oomId = Assert.Single(collector.GetCrashIds());
            var oom = collector.GetCrash(oomId);
            collector.DeleteCrash(oomId);
            collector.Collect(new InvalidOperationException("load"));
            var other = collector.GetCrash(Assert.Single(collector.GetCrashIds()));

            Assert.Contains("Handled: " + HandledType.OutOfMemoryException, oom.StackTrace);
            Assert.DoesNotContain("Handled: " + HandledType.OutOfMemoryException, other.StackTrace);
        }
    }
}
