/*
 * Produces the list of selectable stages and loads the dynamic configuration for a chosen stage
 * URL. Both downloads add a random query argument and no-cache headers so the server is asked for
 * a fresh copy each time. Loading retries the download a fixed number of times and runs a
 * caller-supplied action between attempts. If the download or parsing fails, it falls back to a
 * YAML file bundled in the "DynamicConfig" content. Every config, remote or bundled, passes
 * through CreateAndConfigure, which applies the device prefixes and rejects empty input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Core.Http;
using DynamicConfig;
using Evtero;
using SYDENOR.Common;
using SYDENOR.Common.Resources;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Dev.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.Init
{
	public class StageConfigurator
	{
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("StageConfigurator");

		public const int DynamicConfigLoadRetries = 5;
		public const int DynamicCheckLoadRetries = 5;

		/// <summary>
		/// Used as the single stage offered when the stages list cannot be read.
		/// </summary>
		public const string ProdConfigUrl = "http://mobile.example/vs_crossplatform/config/Prod.yml";
		private const string DevStagesListUrl = "http://builds.example/vs_mobile/config/stages.yml";

		private readonly IDeviceInfo _deviceInfo;
		private readonly ResourceManager _resourceManager;
		private readonly HttpService _httpService;
		private readonly AppSettings _appSettings;
		private readonly UIFactory _uiFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="StageConfigurator"/> class.
		/// </summary>
		/// <param name="deviceInfo">The device information.</param>
		/// <param name="resourceManager">The resource manager.</param>
		/// <param name="httpService">The HTTP service.</param>
		/// <param name="appSettings">The application settings.</param>
		/// <param name="uiFactory">The UI factory.</param>
		public StageConfigurator(IDeviceInfo deviceInfo, ResourceManager resourceManager, HttpService httpService, AppSettings appSettings, UIFactory uiFactory)
		{
			_deviceInfo = deviceInfo;
			_resourceManager = resourceManager;
			_httpService = httpService;
			_appSettings = appSettings;
			_uiFactory = uiFactory;
		}

		public async Task<SelectItemModel[]> GetStages()
		{
			try
			{
				Log.Info(LogCategory.Network | LogCategory.Application, "Downloading list of stage URLs...");

				// The random argument makes each request URL distinct, which works alongside the
				// no-cache headers below.
				var stagesListUrl = DevStagesListUrl + "?rnd=" + new Random().Next(int.MaxValue);
				var request = new HttpRequest(HttpMethod.Get, stagesListUrl, requestPlacement: RequestPlacement.Body);

				var response = await _httpService.GetByteArrayResponse(request, configureClient: (c) => {
					c.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue()
					{
						NoCache = true,
						NoStore = true,
					};
				}).ConfigureAwait(false);

				var stagesListFileBytes = response.GetResult();

				IDynamicConfig stagesConfig = DynamicConfigFactory.CreateConfig(new MemoryStream(stagesListFileBytes));
				stagesConfig.Build();
				// Each entry must be a map with string "name" and "configUrl" values; a missing
				// key or a wrong type throws and is handled by the catch below.
				var stages = stagesConfig.Get<List<object>>("stages").Cast<Dictionary<object, object>>();
				var models = stages.Select(dict => new SelectItemModel { Name = (string)dict["name"], ConfigUrl = (string)dict["configUrl"] })
					.ToArray();
				return models;
			}
			catch (Exception ex)
			{
				Log.Warn(LogCategory.Application, "Unable to retrieve stage URLs", ex);
				// Any failure, whether network, parsing or casting, yields a one-item list
				// pointing at the production config, so callers always get at least one choice.
				return new[]
				{
					new SelectItemModel {
						ConfigUrl = ProdConfigUrl,
						Name = "Production (Stages.yml loading failed)"
					},
				};
			}
		}

		public async Task<IDynamicConfig> LoadStageDynamicConfig(string url, IViewContext viewContext, CancellationToken stopToken)
		{
			return await LoadStageDynamicConfig(url, DynamicConfigLoadRetries, async () =>
			{
				// The popup result is passed back to the loop, which ignores it; only waiting for
				// the user to dismiss the popup delays the next attempt.
				var result = await viewContext.CreateAndShowPopup(() => _uiFactory.CreateAndInitialize<ConnectionLostPopup>()
					.SetGenericErrorText()
					.WithoutCloseButton(), stopToken);

				return result;
			}, stopToken);
		}

		public async Task<IDynamicConfig> LoadStageDynamicConfigSilently(string url, CancellationToken stopToken)
		{
			if (stopToken.IsCancellationRequested)
			{
				return null;
			}

			// The no-op action means attempts follow one another without pause or UI.
			return await LoadStageDynamicConfig(url, DynamicConfigLoadRetries, () => Task.FromResult<object>(null), stopToken);
		}

		public async Task<IDynamicConfig> LoadStageDynamicConfig<T>(string url, int retries,  Func<Task<T>> loadingFailedAction, CancellationToken stopToken)
		{
			Log.Info(LogCategory.Network | LogCategory.Application | LogCategory.Init, "Loading dynamic config: " + url);

			Stream dynamicConfigStream = null;
			// The stream stays null after a failed attempt, because GetConfigBytes throws rather
			// than returning null, so the null check below drives the retry.
			for (int i = 0; i < retries; i++)
			{
				try
				{
					dynamicConfigStream = await GetConfigBytes(url).ConfigureAwait(false);
				}
				catch (Exception ex)
				{
					Log.Error(LogCategory.Network | LogCategory.Application | LogCategory.Init, " Unable to load dynamic config.", ex);
				}

				if (stopToken.IsCancellationRequested)
				{
					return null;
				}

				if (dynamicConfigStream == null)
				{
					// The failure action runs only between attempts; with 5 retries it runs at
					// most 4 times, never after the last one.
					if (i + 1 < retries)
					{
						await loadingFailedAction();
					}

					if (stopToken.IsCancellationRequested)
					{
						return null;
					}
				}
				else
				{
					break;
				}
			}

			Exception exception = null;
			if (dynamicConfigStream != null)
			{
				try
				{
					// The stream is parsed here, outside the retry loop, so a downloaded but
					// invalid config is not retried and goes straight to the bundled fallback.
					var dynamicConfig = CreateAndConfigure(dynamicConfigStream, isLocal: false);
					_appSettings.IsLocalDynamicConfig.Value = false;
					return dynamicConfig;
				}
				catch (Exception e)
				{
					_appSettings.IsLocalDynamicConfig.Value = true;
					exception = e;
					Log.Warn(LogCategory.Application | LogCategory.Init, "Unable to create dynamic config", exception);
				}
			}

			var urlQueryStrings = UriUtil.ParseQueryString(new Uri(url).Query, urlDecode: false);
			// The bundled file name comes from the URL. For example, ".../config/Prod.yml" gives
			// "Prod.yml", and any URL with "?stage=qa" gives "qa.yml", whatever its path.
			var isLocalConfigFile = urlQueryStrings.Count == 0 || !urlQueryStrings.ContainsKey("stage");
			var fileName = isLocalConfigFile ? Path.GetFileName(url) : urlQueryStrings["stage"] + ".yml";
			
			Log.Error(LogCategory.Network | LogCategory.Application | LogCategory.Init, "Dynamic config loading failed. Taking default one " + fileName, exception);
			// The config is built while the content manager is still open; the using block
			// releases it only after CreateAndConfigure has read the stream.
			using (var resource = _resourceManager.GetOwnedContentManager("DynamicConfig"))
			{
				dynamicConfigStream = resource.Resource.OpenStream(fileName);

				var dynamicConfig = CreateAndConfigure(dynamicConfigStream, isLocal: true);
				return dynamicConfig;
			}
		}

		/// <summary>
		/// Any HTTP or result error propagates to the caller's retry loop.
		/// </summary>
		private async Task<Stream> GetConfigBytes(string url)
		{
			var builder = new UriQueryBuilder(url, isDecoded: false);
			builder.AppendArgument("rnd", new Random().Next(int.MaxValue));
			var urlBuilded = builder.Build();
			var request = new HttpRequest(HttpMethod.Get, urlBuilded, requestPlacement: RequestPlacement.Body);

			var response = await _httpService.GetByteArrayResponse(request, configureClient: (c) => {
				c.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue()
				{
					NoCache = true,
					NoStore = true,
				};
			}).ConfigureAwait(false);

			var dynamicConfigBytes = response.GetResult();

			var stream = new MemoryStream(dynamicConfigBytes);
			return stream;
		}

		private IDynamicConfig CreateAndConfigure(Stream stream, bool isLocal)
		{
			// Checked before parsing, so an empty download fails with a clear message instead of
			// producing an empty config.
			if (stream.Length == 0)
				throw new InvalidOperationException("Empty dynamic config is not allowed");

			var config = DynamicConfigFactory.CreateConfig(stream);

			config.SetPrefixes(_deviceInfo.PlatformConfigPrefixes);
			// The app version without dots becomes a prefix; for example, "1.4.2" becomes "142".
			config.SetPrefixes(new[] { _deviceInfo.ApplicationVersion.Replace(".", string.Empty) });

			config.Build();

			// Reaching this point with no keys means the content parsed but held nothing usable,
			// so the config is rejected.
			if (!config.AllKeys.Any())
				throw new InvalidOperationException("Dynamic config doesn't contain any key");

			if (!isLocal)
			{
				var configVersionStr = config.Get<string>("config:version");
				// A remote config must be at least as new as the app. With "1.5.0" against app
				// version "1.4.2" the check passes, and with "1.3" it fails. A missing or
				// malformed version also throws, from Version.Parse.
				var isConfigVersionCorrect = Version.Parse(configVersionStr).CompareTo(Version.Parse(_deviceInfo.ApplicationVersion)) >= 0;

				if (!isConfigVersionCorrect)
				{
					throw new InvalidOperationException("Dynamic config version doesn't supported");
				}
			}

			return config;
		}
	}
}
