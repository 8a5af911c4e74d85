/*
 * Platform option exposing one read-only flag for the tournaments policy page.
 */
namespace BRITEVEX.Arena
{
	public interface IRenvatraPlatformOptions
	{
		bool ShowTournamentsPolicyPage { get; }
	}
}
