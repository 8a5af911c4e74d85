using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.Tutorial.Api.Handler.View;

namespace BRITEVEX.Tutorial.Api.Handler
{
	public interface ITutorialHandler
	{
		Task<bool> Setup(string[] types, TutorialStepsDependency stepsDependency, string asset, CancellationToken token);
		Task<bool> ShowStep<TView>(string tutorialType, int position, CancellationToken token) where TView : TutorialViewBase;
		Task<bool> ShowStepWithData<TView, TData>(string tutorialType, int position, TData data, CancellationToken token) where TView : TutorialViewBase, ITutorialWithData<TData>;
	}

	public enum TutorialStepsDependency
	{
		Independent,//all steps will be run independent
		Dependent,//steps will be run sequence by sequence in order of step configuration in manifest
	}
}
