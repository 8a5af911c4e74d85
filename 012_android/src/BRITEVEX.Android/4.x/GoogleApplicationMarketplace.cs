/*
 * Supplies the Google Play store name and a market URI template with one {0} placeholder to the
 * Context-based Android marketplace base class.
 */
using BRITEVEX.Android.Common;

namespace BRITEVEX.Android
{
	public class GoogleApplicationMarketplace : AndroidApplicationMarketplace
	{
		public GoogleApplicationMarketplace(global::Android.Content.Context ctx) : base(ctx)
		{
		}

		public override string MarketLinkTemplate
		{
			get { return "market://details?id={0}"; }
		}

		public override string Name
		{
			get { return "Google Play"; }
		}
	}
}
