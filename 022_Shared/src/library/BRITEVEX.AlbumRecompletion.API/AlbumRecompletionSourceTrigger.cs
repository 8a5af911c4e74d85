namespace BRITEVEX.AlbumRecompletion.API
{
	public enum AlbumRecompletionSourceTrigger
	{
		Default,
		InApp,

		// the name another version's in-app action (OpenAlbumRecompletionUserAction) gives the default trigger
		Unknown = Default
	}
}
