/*
 * Folders the file system resolves: assets and fonts.
 */
namespace Evtero.Storage
{
	public enum SpecialFolder
	{
		Asset,
		Fonts
	}
}
