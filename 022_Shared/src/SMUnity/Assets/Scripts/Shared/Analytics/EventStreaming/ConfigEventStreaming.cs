/*
 * Prepares the shared event stream. It sets global variables attached to events, fills device ids
 * from the id service, and loads a bundled JSON config if nothing has configured the stream yet.
 * Init only starts a task, and that task marshals InitAsync onto the game thread. Inside InitAsync
 * the variables are set first, then the id fill is waited for, and only then are the config and
 * dispatch limits applied.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Core;
using DynamicConfig;
using EventStreaming;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Src.Utils;
using Evtero.Threading;
using SYDENOR.Common.Network;
using SYDENOR.Common.Resources;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common;

namespace BRITEVEX.Shared.Analytics.EventStreaming
{
    public class ConfigEventStreaming
    {
        /// <summary>
        /// Static, so it is generated once and every instance and every event in the run share the
        /// same value.
        /// </summary>
        private static readonly string RuntimeGuid = Guid.NewGuid().ToString();

        private readonly IEventStreaming _eventStreaming;
        private readonly IDeviceInfo _deviceInfo;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly INetworkConnectionManager _networkConnectionManager;
        private readonly ResourceManager _resourceManager;
        private readonly IIdService _idService;
        private readonly IThreadEnvironment _gameThreadEnvironment;

        public ConfigEventStreaming(IEventStreaming eventStreaming, IDeviceInfo deviceInfo, IDynamicConfig dynamicConfig,
            INetworkConnectionManager connectionManager, ResourceManager resourceManager, IIdService idService, IThreadEnvironment gameThreadEnvironment)
        {
            _gameThreadEnvironment = gameThreadEnvironment;
            _eventStreaming = eventStreaming;
            _deviceInfo = deviceInfo;
            _dynamicConfig = dynamicConfig;
            _networkConnectionManager = connectionManager;
            _resourceManager = resourceManager;
            _idService = idService;
        }

        public void Init()
        {
            TaskUtils.Run(() => _gameThreadEnvironment.Marshal(InitAsync));
        }

        private void InitAsync()
        {
            // InitAsync expects the main thread; Init gets it there through the game thread
            // environment.
            Guard.EnsureThread(Guard.ThreadType.Main);

            InitVariables();

            // Config and dispatch limits are applied only when the stream has no config yet, so a
            // stream configured elsewhere keeps its own period and size.
            if (_eventStreaming.Config == null)
            {
                using (var owned = _resourceManager.GetOwnedContentManager("EventStream"))
                {
                    using (var stream = owned.Resource.OpenStream("config.json"))
                    using (var reader = new StreamReader(stream))
                    {
                        var parser = new EventStreamingConfigParser();
                        var config = parser.Parse(reader.ReadToEnd());
                        _eventStreaming.Configure(config);
                    }
                }

                _eventStreaming.DispatchPeriod = TimeSpan.FromSeconds(10);
                _eventStreaming.DispatchSize = 10;
            }
        }

        private void InitVariables()
        {
            _eventStreaming.SetVariable(EventFields.Facility, _dynamicConfig.Get<string>("event_streaming:facility"));
            _eventStreaming.SetVariable(EventFields.ClientUid, _deviceInfo.DeviceUniqueIdentifier);
            _eventStreaming.SetVariable(EventFields.PlatformType, ((int)_deviceInfo.ServerPlatformType).ToString());
            // Passed as a delegate, so each read yields the Unix time of DateTime.Now at that
            // moment rather than the time Init ran.
            _eventStreaming.SetVariable(EventFields.ClientTimestamp, () => Evtero.Ext.DateTimeExtensions.ToUnixTime(DateTime.Now).ToString());
            _eventStreaming.SetVariable(EventFields.ClientRuntimeGuid, RuntimeGuid);
            _eventStreaming.SetVariable(EventFields.AppVersion, _deviceInfo.ApplicationVersion);
            _eventStreaming.SetVariable(EventFields.OsName, _deviceInfo.OsName);
            _eventStreaming.SetVariable(EventFields.OsVersion, _deviceInfo.OsVersion);
            _eventStreaming.SetVariable(EventFields.DeviceName, _deviceInfo.DeviceName);
            // Passed as method groups rather than called here, so TranFunnelId supplies the value
            // whenever the stream invokes them.
            _eventStreaming.SetVariable(EventFields.CreateTranFunnelId, TranFunnelId.Create);
            _eventStreaming.SetVariable(EventFields.TranFunnelId, TranFunnelId.Get);
            // Also a delegate, so the reported connection type follows changes made after startup.
            _eventStreaming.SetVariable(EventFields.Reach, () => _networkConnectionManager.ConnectionType.ToString());

            // The identification object writes the vendor, advertiser and Android ids straight
            // into stream variables as the id service assigns them.
            var identification = new EventStreamingDeviceIdentification(_eventStreaming);
            var fillIdsTask = _idService.FillIdentificationAsync(identification);

            // Blocks the main thread until the fill task ends. WhenAny's task completes
            // successfully even if the fill faults, so Wait does not rethrow that failure and
            // setup continues to the config step.
            Task.WhenAny(fillIdsTask).Wait();
        }
    }
}
