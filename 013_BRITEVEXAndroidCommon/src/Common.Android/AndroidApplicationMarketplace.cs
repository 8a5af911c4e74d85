/*
 * Opens the store page for the running app. A subclass supplies a format template, and the app's
 * package name is substituted into it.
 */
using Android.Content;
using SYDENOR.Common.Env;

namespace BRITEVEX.Android.Common
{
    public abstract class AndroidApplicationMarketplace : IApplicationMarketplace
    {
        private readonly Context _context;

        public abstract string MarketLinkTemplate { get; }
        public abstract string Name { get; }

        protected AndroidApplicationMarketplace(Context ctx)
        {
            _context = ctx;
        }

        public void OpenRatePage()
        {
            // MarketLinkTemplate is used as a String.Format pattern, so {0} is replaced by the
            // package name.
            string marketLink = string.Format(MarketLinkTemplate, _context.ApplicationInfo.PackageName);
            var intent = new Intent(Intent.ActionView, global::Android.Net.Uri.Parse(marketLink));
            _context.StartActivity(intent);
        }

        /// <summary>
        /// The update page is the same page as the rate page.
        /// </summary>
        public void OpenUpdatePage()
        {
            OpenRatePage();
        }
    }
}
