namespace BRITEVEX.Tutorial.Api.Command
{
    [System.Obsolete("Use ITutorialHandler instead")]
    public interface IIsTutorialAvailableCommand
	{
		// whether the tutorial is still to be shown (its callers, the on-boarding panel and the SlotoClub bet tooltip, await it)
		System.Threading.Tasks.Task<bool> Execute(string tutorialType);
	}
}
