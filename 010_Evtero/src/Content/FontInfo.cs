/*
 * Font information class, declared with no fields or methods at all.
 */
namespace Evtero.Content
{
	public class FontInfo
	{
	}
}
