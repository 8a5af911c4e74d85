/*
 * Font kerning class, declared with no fields, properties or methods.
 */
namespace Evtero.Content
{
	public class FontKerning
	{
	}
}
