/*
 * Sets up the event streaming client at startup. Init registers named funnels synchronously and
 * then hands the rest to a background task. That task publishes device and client variables, fixes
 * the sampling seed, loads the event configuration if none is present, and then applies sub-group
 * percentage overrides from dynamic config. The per-instance GUID serves both as the runtime id
 * variable and as the seed source for Random. The seed is persisted through
 * EventStreamingSettings, so the same value is reused for a day across launches.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using Core.Network;
using DynamicConfig;
using EventStreaming;
using Evtero.Ext;
using Evtero.Src.Utils;
using SYDENOR.Common.Env;
using SYDENOR.Common.Model;
using BRITEVEX.Analytics.Configuration;
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using SM.MultiLanguage.API.Resolver;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Login;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Trs.API.Model.Loyalty;

using Core.Utils;

namespace BRITEVEX.Shared.Analytics
{
	public class ConfigEventStreaming
	{
		#region ctor

		public ConfigEventStreaming(IEventStreaming eventStreaming,
			IDeviceInfo deviceInfo,
			IDynamicConfig dynamicConfig,
			INetworkStatusMonitor statusMonitor,
			EventConfigLoader eventConfigLoader,
			FunnelContext funnelContext,
			EventStreamingSettings settings,
			IStartupClientTypeProvider startupClientTypeProvider )
		{
			_eventStreaming = eventStreaming;
			_deviceInfo = deviceInfo;
			_dynamicConfig = dynamicConfig;
			_networkStatusMonitor = statusMonitor;
			_funnelContext = funnelContext;
			_settings = settings;
			_eventConfigLoader = eventConfigLoader;
			_startupClientTypeProvider = startupClientTypeProvider;

			// Created per instance, so each run reports a distinct #client_runtime_guid and seeds
			// its own Random.
			_guid = Guid.NewGuid();
		}

		#endregion

		#region Fields

		/// <summary>
		/// Passed to Configure as the dispatch size; DispatchInterval is passed in seconds through
		/// TimeSpan.FromSeconds.
		/// </summary>
		private const int DispatchSize = 10;

		private const int DispatchInterval = 10;

		private readonly IEventStreaming _eventStreaming;

		private readonly IDeviceInfo _deviceInfo;

		private readonly IDynamicConfig _dynamicConfig;

		private readonly INetworkStatusMonitor _networkStatusMonitor;

		private readonly FunnelContext _funnelContext;

		private readonly EventStreamingSettings _settings;

		private readonly EventConfigLoader _eventConfigLoader;

		private readonly Guid _guid;

		private readonly IStartupClientTypeProvider _startupClientTypeProvider;

		#endregion

		#region Methods

		public void Init(GuidFunnel loadingFunnel)
		{
			_funnelContext.Register("transaction", new Funnel("tran_funnel_id"));
			_funnelContext.Register("reconnection", new LimitedFunnel("funnel_id", 20));
			// The "loading" key is the funnel that LoadingTimeEventSender, RootedInfoLogSender and
			// ScreenLogSender apply to their events.
			_funnelContext.Register("loading", loadingFunnel);
			_funnelContext.Register("machine_launch", new GuidFunnel("funnel_id"));
			// Funnels are registered before this returns. Variables, seed and config are set later
			// on a background thread.
			Core.Utils.TaskUtils.Run(InitAsync);
		}

		private async Task InitAsync()
		{
			// Fails fast if this is reached on the main thread.
			Guard.EnsureThread(Guard.ThreadType.Background, "This method can't be executed on the main thread");
			// Variables and seed are set before the config load and do not depend on whether it
			// succeeds.
			InitVariables();
			InitSeed();

			// Loads and configures only when no config exists yet. Config is checked again
			// afterwards because the load may leave it null, and in that case the overrides are
			// skipped.
			if (_eventStreaming.Config == null)
			{
				var eventsConfig = await _eventConfigLoader.Load();
				_eventStreaming.Configure(eventsConfig, DispatchSize, TimeSpan.FromSeconds(DispatchInterval));
			}

			if (_eventStreaming.Config != null)
			{
				OverrideSubGroupsPercents();
			}
		}

		private void OverrideSubGroupsPercents()
		{
			var configStringsArray = _dynamicConfig.GetArrayOf<string>("event_streaming:sub_group_percent");
			var subGroups = _eventStreaming.Config.SubGroups;

			foreach (var str in configStringsArray)
			{
				// Each entry has the form groupId|percent; for example, " vip | 25 " sets group
				// "vip" to 25 after trimming. Entries without exactly one '|', or with a percent
				// that is not an integer, are ignored.
				var keyValueArray = str.Split('|');
				int percent;
				if ((keyValueArray.Length == 2) && int.TryParse(keyValueArray[1].Trim(), out percent))
				{
					var groupId = keyValueArray[0].Trim();
					Group group;
					if (subGroups.TryGetValue(groupId, out group))
					{
						group.Percent = percent;
					}
					else
					{
						// A group missing from the loaded config is added with no attributes and
						// only the given percent.
						subGroups[groupId] = new Group(new Dictionary<string, string>(0), percent);
					}
				}
			}
		}

		private void InitVariables()
		{
			var clientType = _startupClientTypeProvider.StartupClientType;
			_eventStreaming.SetVariable("#facility", _dynamicConfig.Get<string>("event_streaming:facility"));
			_eventStreaming.SetVariable("#platform_type", ((int)_deviceInfo.ServerPlatformType).ToString());
			_eventStreaming.SetVariable("#client_type", ((int)clientType).ToString());
			// #client_timestamp, #reach and #user_local_time are passed as delegates, so they are
			// evaluated each time they are read. The other variables are fixed values captured
			// here.
			_eventStreaming.SetVariable("#client_timestamp", () => { return DateTime.Now.ToUnixTimeTotalMilliseconds().ToString(); });
			_eventStreaming.SetVariable("#client_runtime_guid", _guid.ToString());
			_eventStreaming.SetVariable("#app_version", _deviceInfo.ApplicationVersion);
			_eventStreaming.SetVariable("#os_name", _deviceInfo.OsName);
			_eventStreaming.SetVariable("#os_version", _deviceInfo.OsVersion);
			_eventStreaming.SetVariable("#device", _deviceInfo.DeviceName);
			_eventStreaming.SetVariable("#reach", () => _networkStatusMonitor.Status.ToString());
			// Uses the invariant culture, so the text does not vary with the device locale.
			_eventStreaming.SetVariable("#user_local_time", () => DateTime.Now.ToString(CultureInfo.InvariantCulture));
			_eventStreaming.SetVariable("#payment_method", ((int)_deviceInfo.PaymentMethod).ToString());
		}

		private void InitSeed()
		{
			var currTime = DateTime.UtcNow;
			// Regenerates only when the stored date is more than a day old. The stored default of
			// tick zero makes the first run regenerate.
			if (currTime.AddDays(-1) > _settings.LastSeedGenerateDate)
			{
				var rnd = new Random(_guid.GetHashCode());
				// NextDouble is below 1, so truncation gives a value from 0 to MaxPercent-1. With
				// MaxPercent 100 and a draw of 0.437, the seed is 43.
				var seed = (int)(_eventStreaming.MaxPercent * rnd.NextDouble());
				_settings.Seed = seed;
				_settings.LastSeedGenerateDate = currTime;
			}

			// Applied on every run, whether the seed was just generated or read back from
			// settings.
			_eventStreaming.Seed = _settings.Seed;
		}

		#endregion
	}
}
