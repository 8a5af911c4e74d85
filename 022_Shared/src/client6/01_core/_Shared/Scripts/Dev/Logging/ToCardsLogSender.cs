/*
 * Posts log data and a description as one multipart form to a URL read from dynamic config, and
 * returns the response body as text. If no dynamic config is registered, a fake config is used
 * instead. Any failure while building or posting the form is logged and turned into a returned
 * message instead of an exception, so callers always get a string back.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core.Registration;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Logging.Cards;
using DynamicConfig;
using BRITEVEX.Shared.Utils;
using XLog;
using Evtero.Tools;

namespace BRITEVEX.Shared.Dev.Logging
{
    public class ToCardsLogSender : ILogSender
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("ToCardsLogSender");
        private readonly string _url;
        private readonly Func<HttpClient> _createClient;

        public ToCardsLogSender(IComponentContext componentContext, Func<HttpClient> createClient)
        {
            var config = GetConfig(componentContext);
            _url = config.Get<string>("stage_data:log_service_url");
            _createClient = createClient;
        }

        private static IDynamicConfig GetConfig(IComponentContext context)
        {
            try
            {
                return context.Resolve<IDynamicConfig>();
            }
            catch (ComponentNotRegisteredException)
            {
                // Only a missing registration falls back to the fake config. Other resolution
                // errors still throw from the constructor.
                return new FakeDynamicConfig();
            }
        }

        public async Task<string> SendLogs(byte[][] logs, string description)
        {
            try
            {
                // The client is disposed once the response body has been read.
                using (var httpClient = _createClient())
                {
                    var content = new MultipartFormDataContent();

                    content.Add(new StringContent(description), "description");

                    for (var i = 0; i < logs.Count(); i++)
                    {
                        var log = logs[i];
                        // Each log is split into parts of at most 8192 bytes. Example: a
                        // 20000-byte log at index 0 gives log0_0 and log0_1 of 8192 bytes each and
                        // log0_2 of 3616 bytes. An empty log adds no parts.
                        for (var j = 0; j < log.Length; j += 8192)
                        {
                            var length = Math.Min(8192, log.Length - j);
                            content.Add(new ByteArrayContent(log, j, length), "log" + i + "_" + (j / 8192));
                        }
                    }

                    // The response body is returned whatever the HTTP status, because the status
                    // code is not checked.
                    return await (await httpClient.PostAsync(_url, content)).Content.ReadAsStringAsync();
                }
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.Application, string.Format("Unable to post content to url {0}", _url), ex);

                return "Log sending failed:" + Environment.NewLine + ex.Message;
            }
        }
    }
}
