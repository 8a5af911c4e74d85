/*
 * Builds the initial tracking event from URL parameters. Every value is URI-encoded into a query
 * string, and the raw "link" and "linkType" values are sent alongside it.
 */
using Core.Http;
using EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using System.Collections.Generic;

namespace BRITEVEX.Shared.Analytics.Events
{
	public static class SessionTrackingEvents
	{
		public static EventStreamEvent InitialTrackingEvent(Dictionary<string, string> urlParams)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>(urlParams.Count);
			string url = string.Empty;
			string parameter = string.Empty;
			// A missing key sets the out value to null, not to the empty string assigned above.
			urlParams.TryGetValue("link", out url);
			urlParams.TryGetValue("linkType", out parameter);
			foreach (KeyValuePair<string, string> urlParam in urlParams)
			{
				dictionary[urlParam.Key] = UriUtil.Encode(urlParam.Value, false);
			}
			return ES.InitialTrackingEvent(UriQueryBuilder.Build(dictionary, false), url, parameter);
		}
	}
}
