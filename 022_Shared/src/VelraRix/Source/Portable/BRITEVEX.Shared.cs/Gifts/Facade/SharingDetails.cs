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

		public SharingDetails(SharingEvent @event, string ogAction, string urlParamName, Dictionary<string, string> urlParameters = null)
		{
			Event = @event;
			OgAction = ogAction;
			UrlParamName = urlParamName;
			UrlParameters = urlParameters ?? new Dictionary<string, string>();
		}
	}
}
