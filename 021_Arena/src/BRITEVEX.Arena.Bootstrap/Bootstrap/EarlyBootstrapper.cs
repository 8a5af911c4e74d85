/*
 * Holds the objects the app needs before its container exists: config, event aggregators, startup
 * analytics, and a settings provider read from a Settings folder in the game directory.
 * Construction creates the aggregators and analytics and starts the target update on the thread
 * pool. Initialize then hands this instance to the injected early initializer, which also supplies
 * the crash handler initializer and the platform. Dispose releases the two aggregators and the
 * analytics.
 */
namespace BRITEVEX.Arena.Bootstrap
{
    using System;
    using System.Threading.Tasks;
    using BRITEVEX.Shared.ApplicationLoading;
    using BRITEVEX.Shared;
    using BRITEVEX.Arena.PathHelper;
    using SYDENOR.Common.Env;
    using SYDENOR.Common.FileSystem;
    using SYDENOR.Common.Model;
    using SYDENOR.Common.Settings;
    using Core.Settings;
    using FilePerKeyValueStorage = Core.Settings.FilePerKeyValueStorage;
    using Core.Utils;
    using Extensions;
    using XLog;
    using Core;

    public class EarlyBootstrapper : IDisposable
    {
        private const string LastLoginUserId = "LastLoginUserId";
        public readonly IAppConfig AppConfig;
        public readonly EarlyRenvatraAnalytics EarlyRenvatraAnalytics;
        public readonly AppEventAggregator AppEventAggregator;
        public readonly ApplicationLoadingEventAggregator AppLoadingEventAggregator;
        private readonly IEarlyInitializer _earlyInitializer;
        private ApplicationSettingsProvider _settingsProvider;
        public CrashHandlerInitializer CrashHandlerInitializer => _earlyInitializer.CrashHandlerInitializer;
        public PlatformType Platform => _earlyInitializer.Platform;

        public EarlyBootstrapper(IAppConfig appConfig, IEarlyInitializer earlyInitializer, Action updateTargets, ClientType clientType)
        {
            AppConfig = appConfig;
            _earlyInitializer = earlyInitializer;
            // Runs on the thread pool without being awaited, so the constructor returns while the
            // update may still be running.
            Task.Run(updateTargets);
            AppEventAggregator = new AppEventAggregator();
            AppLoadingEventAggregator = new ApplicationLoadingEventAggregator();
            EarlyRenvatraAnalytics = new EarlyRenvatraAnalytics(clientType);
        }

        public void Dispose()
        {
            AppEventAggregator.Dispose();
            AppLoadingEventAggregator.Dispose();
            EarlyRenvatraAnalytics.Dispose();
        }

        public void Initialize()
        {
            _earlyInitializer.Initialize(this);
        }

        public string GetLastLoginUserId()
        {
            // Returns an empty string when no value is stored under the LastLoginUserId key.
            var lastLoginUserId = GetSettingsProvider().GetProperty<string>(LastLoginUserId, string.Empty);
            return lastLoginUserId;
        }

        public ApplicationSettingsProvider GetSettingsProvider()
        {
            // Built on the first call and reused after that; the storage keeps values through a
            // JSON serializer under the Settings subdirectory.
            if (_settingsProvider == null)
            {
                var dir = GamePathHelper.GetGameDirectory().Subdirectory("Settings");
                var storage = new FilePerKeyValueStorage(dir, new JsonObjectSerializer());
                _settingsProvider = new ApplicationSettingsProvider(storage);
            }

            return _settingsProvider;
        }

        public string GetCustomResolution()
        {
            return string.Empty;
        }
    }
}
