/*
 * Defines opening a URI in a browser.
 */
namespace SYDENOR.Common.Env
{
	public interface IBrowser
	{
		void BrowseUri(string uri);
	}
}
