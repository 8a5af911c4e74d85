/*
 * Declares a synchronous check over several tutorial types; marked Obsolete.
 */
namespace BRITEVEX.Tutorial.Api.Command
{
    [System.Obsolete("Use ITutorialHandler instead")]
    public interface IIsAtLeastOneTutorialAvailableCommand
	{
		bool Execute(string[] tutorialTypes);
	}
}
