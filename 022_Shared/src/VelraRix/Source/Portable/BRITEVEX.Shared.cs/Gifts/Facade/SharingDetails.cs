/*
 * Bundles a sharing event with its action name, URL parameter name and publish parameters in
 * read-only fields. A null dictionary becomes an empty one, so UrlParameters is never null.
 */
using System.Collections.Generic;
using BRITEVEX.Shared.Gifts.Model.Sharings;

namespace BRITEVEX.Shared.Gifts.Facade
{
	internal class SharingDetails
	{
		public readonly SharingEvent Event;
		public readonly string OgAction;
		public readonly Dictionary<string, string> UrlParameters;
		public readonly string UrlParamName;

		public SharingDetails(SharingEvent eventName, string name, string token, Dictionary<string, string> publishParams = null)
		{
			Event = eventName;
			OgAction = name;
			UrlParamName = token;
			UrlParameters = publishParams ?? new Dictionary<string, string>();
		}
	}
}
