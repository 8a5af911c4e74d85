/*
 * Sends a set of log byte arrays and a description to one URL as a single multipart form POST, and
 * returns the server's reply text. Any failure becomes a returned message instead of an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using BRITEVEX.Shared.Logging;
using XLog;

namespace BRITEVEX.Arena.Dev
{
	public class LogSender
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("LogSender");

		private readonly string _url;
		private readonly Func<HttpClient> _createClient;

		public LogSender(string url, Func<HttpClient> createClient)
		{
			_url = url;
			_createClient = createClient;
		}

		public delegate LogSender Factory(string url);

		public async Task<string> SendLogs(IList<byte[]> logs, string description)
		{
			try
			{
				using (var client = _createClient())
				{
					var content = new MultipartFormDataContent();
					content.Add(new StringContent(description), "description");
					for (int i = 0; i < logs.Count(); i++)
					{
						var fileContent = logs[i];
						// Each log is cut into 8192-byte parts named "log{i}_{k}". For example, a
						// 20000-byte second log gives log1_0, log1_1 and log1_2, and the last part
						// holds 3616 bytes.
						for (int j = 0; j < fileContent.Length; j += 8192)
						{
							content.Add(new ByteArrayContent(fileContent, j, Math.Min(8192, fileContent.Length - j)), "log" + i + "_" + j / 8192);
						}
					}

					HttpResponseMessage response = await client.PostAsync(_url, content);
					// The body is returned whatever the status code is.
					string responseString = await response.Content.ReadAsStringAsync();
					return responseString;
				}
			}
			catch (Exception ex)
			{
				// This catches errors from creating the client, building the content or posting
				// it.
				Log.Warn(LogCategory.Application, string.Format("Unable to post content to url {0}", _url), ex);
				return "Log sending failed:" + Environment.NewLine + ex.Message;
			}
		}
	}
}
