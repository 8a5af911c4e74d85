/*
 * Controller whose lifecycle hooks are empty and that reports fast initialization. The
 * orchestrator starts it and adds module root controllers to it.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Orchestrator.Registration
{
    public class RootModuleController : ControllerBase
    {
        public override bool HasFastInitialization => true;

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
        }
    }
}
