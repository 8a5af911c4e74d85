using System.Threading;

namespace BRITEVEX.Tutorial.Api.EventBus
{
    /// <summary>
    /// ProcessTutorialParams is a EventBus parameter used to invoke tutorial flow.
    /// </summary>
    [System.Obsolete("Use ITutorialHandler instead")]
    public class ProcessTutorialParams
    {
        public readonly string TutorialType;
        public readonly CancellationToken Token;

        public ProcessTutorialParams(string tutorialType, CancellationToken token)
        {
            TutorialType = tutorialType;
            Token = token;
        }
    }
}
