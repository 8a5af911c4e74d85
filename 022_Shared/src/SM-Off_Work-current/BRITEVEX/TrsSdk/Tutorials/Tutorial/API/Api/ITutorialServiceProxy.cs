/*
 * Declares asynchronous tutorial queries by type: whether one exists, with an optional cache flag
 * that defaults to false, its active step, and processing a step; marked Obsolete.
 */
using System.Threading.Tasks;
using BRITEVEX.Tutorial.Api.Model;

namespace BRITEVEX.Tutorial.Api.Api
{
    [System.Obsolete("Use ITutorialHandler instead")]
    public interface ITutorialServiceProxy
    {
		Task<bool> HasTutorial(string type, bool cache = false);

		Task<TutorialStepModel> GetActiveStep(string type);

		Task<bool> ProcessStep(string type);
	}
}
