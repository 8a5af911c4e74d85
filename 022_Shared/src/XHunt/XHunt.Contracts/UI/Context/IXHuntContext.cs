/*
 * Immutable XHunt view context holding the view context and open source, and, from the second
 * constructor, a hunt id stored as ChaseId and an open target defaulting to Arena.
 */
using SYDENOR.Common.UI;
using BRITEVEX.XHunt.Api.Context;

namespace BRITEVEX.XHunt.API.Context
{
	public class XHuntContext : IXHuntContext
	{
		/// <summary>
		/// Leaves ChaseId null and OpenTarget at the enum's zero value.
		/// </summary>
		public XHuntContext(IViewContext context, string openSource)
		{
			ViewContext = context;
			OpenSource = openSource;
		}

		public XHuntContext(IViewContext viewContext, string openSource, string huntId, XHuntOpenTarget openTarget = XHuntOpenTarget.Arena)
		{
			ViewContext = viewContext;
			OpenSource = openSource;
			ChaseId = huntId;
			OpenTarget = openTarget;
		}

		public IViewContext ViewContext { get; }
		public string OpenSource { get; }
		public string ChaseId { get; }
		public XHuntOpenTarget OpenTarget { get; }
	}
}
