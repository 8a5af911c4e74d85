/*
 * Looks up a controller by a string tag. The only member is marked Obsolete without the error
 * flag, so each call compiles with a warning.
 */
using System;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Orchestrator.Registration
{
    public interface IModulesOrchestratorTaggedControllers
    {
        [Obsolete("Please don't use this functionality at all.")]
        IControllerBase GetByTag(string tag);
    }
}
