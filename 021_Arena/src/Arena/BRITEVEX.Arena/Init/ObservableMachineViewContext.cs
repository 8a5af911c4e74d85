/*
 * Holds the machine view context. IsContextAvailable reflects whether SetViewContext was called
 * since the last reset, even if it was passed null.
 */
using SYDENOR.Common.View.Communication;
using SYDENOR.Common.UI;

namespace BRITEVEX.Arena.Init
{
	public class ObservableMachineViewContext: IObservableMachineViewContext, IObservableMachineViewContextMutator
	{
		public IViewContext ViewContext { get; private set; }

		public bool IsContextAvailable { get; private set; }

		public void SetViewContext(IViewContext viewContext)
		{
			ViewContext = viewContext;
			IsContextAvailable = true;
		}

		public void ResetViewContext()
		{
			ViewContext = null;
			IsContextAvailable = false;
		}
	}
}
