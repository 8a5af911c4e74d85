/*
 * Builds a lookup from sharing event to evidence token out of a token array, and serves tokens by
 * event with a logged empty-string fallback. Duplicates are logged and dropped during
 * construction, so the first token seen for an event wins.
 */
using System;
using System.Collections.Generic;
using SYDENOR.Common.Logging;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Sharing.API.Model;
using XLog;

namespace BRITEVEX.GameSharing.API.Model
{
	public class ShareTokenProvider
	{
		private static readonly Logger Log = LogManager.Default.GetLogger(nameof(ShareTokenProvider));

		private readonly Dictionary<SharingEvent, string> _shareTokens;

		public ShareTokenProvider(NreShareToken[] shareTokens)
		{
			_shareTokens = new Dictionary<SharingEvent, string>();
			// A null or empty array leaves the map empty, and every later lookup then returns an
			// empty string.
			if (shareTokens != null && shareTokens.Length > 0) {
				foreach (var token in shareTokens) {
					try {
						// Dictionary.Add throws ArgumentException on a repeated key, and that is
						// how duplicates are detected.
						_shareTokens.Add(token.eventName, token.evidenceToken);
					} catch (ArgumentException) {
						Log.Warn(LogCategory.Social, $"Received several EvidenceToken for the same event name {token.eventName}. Duplicate will be skipped.");
					}
				}
			}
		}

		/// <summary>
		/// A missing event is logged as a warning, and string.Empty is returned instead of null.
		/// </summary>
		public string GetShareTokenForEvent(SharingEvent shareEvent)
		{
			string token;
			if(_shareTokens.TryGetValue(shareEvent, out token)) {
				return token;
			}

			Log.Warn(LogCategory.Social, $"EvidenceToken does not exist for event {shareEvent}.");

			return string.Empty;
		}
	}
}
