/*
 * Opens a URI in whatever app handles an ACTION_VIEW intent, started from the given context.
 */
using Android.Content;
using Android.Net;
using SYDENOR.Common.Env;

namespace BRITEVEX.Android.Common
{
    public class AndroidBrowser : IBrowser
    {
        private readonly Context _context;

        public AndroidBrowser(Context context)
        {
            _context = context;
        }

        public void BrowseUri(string uri)
        {
            _context.StartActivity(new Intent(Intent.ActionView, Uri.Parse(uri)));
        }
    }
}
