/*
 * Declares an asynchronous availability check for one tutorial type; marked Obsolete.
 */
namespace BRITEVEX.Tutorial.Api.Command
{
    [System.Obsolete("Use ITutorialHandler instead")]
    public interface IIsTutorialAvailableCommand
	{
		System.Threading.Tasks.Task<bool> Execute(string tutorialType);
	}
}
