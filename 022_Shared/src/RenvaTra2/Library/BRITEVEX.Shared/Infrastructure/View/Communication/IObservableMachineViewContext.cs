/*
 * Read-only access to a machine view context and to whether it is available.
 */
using SYDENOR.Common.UI;
using SYDENOR.Common.View;

namespace SYDENOR.Common.View.Communication
{
    public interface IObservableMachineViewContext
    {
        IViewContext ViewContext { get; }
        bool IsContextAvailable { get; }
    }
}
