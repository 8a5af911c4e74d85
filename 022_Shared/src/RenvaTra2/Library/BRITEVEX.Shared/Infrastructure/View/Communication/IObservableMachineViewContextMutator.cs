/*
 * Sets or resets the machine view context that observers read.
 */
using SYDENOR.Common.UI;

namespace SYDENOR.Common.View.Communication
{
    public interface IObservableMachineViewContextMutator
    {
        void SetViewContext(IViewContext viewContext);
        void ResetViewContext();
    }
}
