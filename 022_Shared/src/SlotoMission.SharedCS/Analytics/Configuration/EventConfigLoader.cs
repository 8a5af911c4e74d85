/*
 * Builds the event-streaming configuration by choosing among a bundled resource file, a copy saved
 * by EventConfigMemento, and a download from the configured URL. Load checks the parameters first,
 * then the saved copy's freshness, and only then tries the network. A failed or unparsable
 * download falls back to the saved copy, even a stale one, and then to the bundled file. Both the
 * saved and the bundled text go through the same parser. A null result means every source failed.
 */
using ContentSystem.Resources;
using Core.Http;
using System;
using System.Net.Http;
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using System.IO;
using Newtonsoft.Json;
using XLog;
using EventStreaming;
using System.Threading;

namespace BRITEVEX.Analytics.Configuration
{
	public class EventConfigLoader
	{
		private readonly ResourceFactory _resourceFactory;
		private readonly IHttpService _httpService;
		private readonly EventConfigMemento _eventConfigMemento;
		private readonly EventConfigLoaderParameters _parameters;
        private static readonly Logger Log = LogManager.Default.GetLogger("EventConfigProvider");

        public EventConfigLoader(ResourceFactory resourceFactory, IHttpService httpService, EventConfigMemento eventConfigMemento, EventConfigLoaderParameters parameters)
        {
            _resourceFactory = resourceFactory;
			_httpService = httpService;
			_eventConfigMemento = eventConfigMemento;
			_parameters = parameters;
        }

		public async Task<EventsConfig> Load()
        {
            if (!_parameters.IsNeedToDownloadFromServer)
                return LoadLocalConfig();

			// IsValid is false when no update time was ever stored, so a first run goes on to the
			// download.
			if (_eventConfigMemento.IsValid())
                return _eventConfigMemento.GetConfig();

			return await LoadConfig();
        }

		private async Task<EventsConfig> LoadConfig()
		{
            EventsConfig config = null;
			string url;
            // A URL that is not a well-formed absolute URI skips the request entirely, leaving
            // config null for the fallbacks below.
            if (TryGetUrl(out url))
            {
                config = await LoadRemoteConfig(url);
            }

            if (config == null)
            {
                // The saved copy is used here regardless of its age, because a stale config is
                // preferred over the bundled default.
                if(_eventConfigMemento.IsConfigExists())
                    config = _eventConfigMemento.GetConfig();
                else
                    config = LoadLocalConfig();
            }
            return config;
		}

        private async Task<EventsConfig> LoadRemoteConfig(string uri)
        {
			string text = string.Empty;
            // Network or HTTP failures are only logged, which leaves text empty so the method
            // returns null and the caller falls back.
            try
            {
                var request = new Core.Http.HttpRequest(Core.Http.HttpMethod.Get, uri, null, RequestPlacement.UriLast, null, "application/x-www-form-urlencoded", true);
                text = (await _httpService.GetStringResponse(request, CancellationToken.None, null)).GetResult();
            }
            catch (Exception e)
            {
                Log.Warn(LogCategory.Network, "Unexpected error occured.", e);
            }

            if (!string.IsNullOrEmpty(text))
            {
                var config = ParserConfig(text);
                // Only text that parsed is saved, so the memento always holds config text that was
                // readable when it was stored.
                if (config != null)
                    _eventConfigMemento.SetConfig(text);

                return config;
            }

           return null;
        }

        private EventsConfig LoadLocalConfig()
        {
            using (var configStream = _resourceFactory.OpenStream("EventStream/config.json"))
            {
                // A missing resource yields null, which Load then returns to its caller as is.
                if (configStream == null)
                {
                    return null;
                }
                using (StreamReader reader = new StreamReader(configStream))
                {
                    return ParserConfig(reader.ReadToEnd());
                }
            }
        }

		private bool TryGetUrl(out string url)
        {
			url = _parameters.ConfigUrl;
			using (var queryBuilder = new UriQueryBuilder(url))
			{
				// A fresh random value on each call makes every request URL differ, so a cached
				// HTTP response is not reused.
				queryBuilder.AppendArgument("rnd", new Random().Next(int.MaxValue));
				url = queryBuilder.Build();
			}
                
            return Uri.IsWellFormedUriString(url, UriKind.Absolute);
        }

        private EventsConfig ParserConfig(string text)
        {
            // Any parse failure is logged and turned into null, so callers test for null instead
            // of catching.
            try
            {
                return new EventStreamingConfigParser().Parse(text);
            }
            catch (JsonReaderException exception)
            {
                Log.Warn("Exception occured while reading EventStream config from server.", exception);
            }
            catch (Exception exception)
            {
                Log.Warn("Unexpected error occured in pargin event stream config.", exception);
            }
            return null;
        }
    }
}
