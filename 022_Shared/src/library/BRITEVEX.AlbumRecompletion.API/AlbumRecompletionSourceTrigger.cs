/*
 * Unknown is an alias of Default, both 0; InApp is 1.
 */
namespace BRITEVEX.AlbumRecompletion.API
{
	public enum AlbumRecompletionSourceTrigger
	{
		Default,
		InApp,
		Unknown = Default
	}
}
