/*
 * Opens each of the four Paths entries as an IDirectory through the given storage, once, in the
 * constructor; the resulting fields are readonly afterward.
 */
using Core.Storage;

namespace SYDENOR.Common.Env
{
    public class Directories
    {
        public readonly IDirectory Game;
        public readonly IDirectory Cache;
        public readonly IDirectory Logs;
        public readonly IDirectory CrashReports;

        public Directories(Paths paths, IStorage storage)
        {
            Game = storage.OpenDirectory(paths.Game);
            Cache = storage.OpenDirectory(paths.Cache);
            Logs = storage.OpenDirectory(paths.Logs);
            CrashReports = storage.OpenDirectory(paths.CrashReports);
        }
    }
}
