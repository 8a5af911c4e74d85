/*
 * Holds a shared storage object and the game paths, which load in the background, and hands out
 * paths or opened directories from them. Init starts loading and SetStorage supplies the storage,
 * and both must run before any getter. When a getter finds its path null or empty, it blocks until
 * loading finishes and then reads the field again.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Core.Storage;
using SYDENOR.Common.Env;

namespace BRITEVEX.Arena.PathHelper
{
    public static class GamePathHelper
    {
        private const int _mainThreadId = 1;
        private static Paths _paths = new Paths();
        private static Task<Paths> _pathsTask;
        private static IStorage _storage;

        public static void Init(Func<Task<Paths>> getPaths)
        {
            // _pathsTask is the continuation, so waiting on it also waits for _paths to be
            // replaced. If getPaths throws, task.Result rethrows inside the continuation, and a
            // later wait surfaces the error as an AggregateException.
            _pathsTask = Task.Run(getPaths).ContinueWith(task => _paths = task.Result);
        }

        public static void SetStorage(IStorage storage)
        {
            _storage = storage;
        }

        public static IStorage GetStorage()
        {
            return _storage;
        }

        public static string GetLogsPath()
        {
            VerifyPathsAvailable(_paths.Logs);
            return _paths.Logs;
        }

        public static IDirectory GetGameDirectory()
        {
            VerifyPathsAvailable(_paths.Game);
            return _storage.OpenDirectory(_paths.Game);
        }

        public static IDirectory GetCacheDirectory()
        {
            VerifyPathsAvailable(_paths.Cache);
            return _storage.OpenDirectory(_paths.Cache);
        }

        public static IDirectory GetCrashReportsDirectory()
        {
            VerifyPathsAvailable(_paths.CrashReports);
            return _storage.OpenDirectory(_paths.CrashReports);
        }

        private static void VerifyPathsAvailable(string path)
        {
            // A path that is already filled skips the wait, so only early calls can block the
            // caller.
            if (string.IsNullOrEmpty(path))
            {
                var _ = _pathsTask.Result;
            }
        }

        [Conditional("DEV_BUILD")]
        private static void VerifyThread()
        {
            if (Environment.CurrentManagedThreadId == _mainThreadId)
                throw new InvalidOperationException("Should not be invoked from Main thread");
        }
    }
}
