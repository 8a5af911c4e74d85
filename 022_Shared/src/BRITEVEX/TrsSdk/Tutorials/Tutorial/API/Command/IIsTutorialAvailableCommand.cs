namespace BRITEVEX.Tutorial.Api.Command
{
    [System.Obsolete("Use ITutorialHandler instead")]
    public interface IIsTutorialAvailableCommand
	{
		bool Execute(string tutorialType);
	}
}
