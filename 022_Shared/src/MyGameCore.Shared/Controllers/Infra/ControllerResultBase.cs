/*
 * Holds its controller through a weak reference, so a result object does not by itself keep the
 * controller alive; Controller reads the reference back through GetUnsafe.
 */
using Evtero;
using Evtero.Ext;

namespace SYDENOR.Common.Controllers.Infra
{
    public abstract class ControllerResultBase
    {
        private readonly System.WeakReference<ControllerBase> _weakReference;

        public ControllerBase Controller => _weakReference.GetUnsafe();

        protected ControllerResultBase(ControllerBase controller)
        {
            _weakReference = new System.WeakReference<ControllerBase>(controller);
        }
    }
}
