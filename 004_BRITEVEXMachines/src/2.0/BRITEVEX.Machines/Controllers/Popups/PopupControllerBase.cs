/*
 * Base classes for popup controllers that carry an assignable resource manager. The non-generic
 * form uses Unit as its result.
 */
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Machines.Resources;

namespace BRITEVEX.Machines.Controllers.Popups
{
    public abstract class PopupControllerBase<T> : ControllerWithResultBase<T>
    {
        public IResourceManager ResourceManager;
    }

    public abstract class PopupControllerBase : PopupControllerBase<Evtero.Unit> { }
}
