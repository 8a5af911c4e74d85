/*
 * Shared font settings class, declared with no fields or methods.
 */
namespace Evtero.Content
{
	public class FontCommon
	{
	}
}
