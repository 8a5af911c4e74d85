using System;
// using Evtero.Effect; (another version's namespace: nothing used here comes from it)
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Contracts.Common; // IControllerComponent

namespace BRITEVEX.Contracts.Arena
{
    public interface ISlimArenaComponent : IArenaComponent, IControllerComponent
    {
         event Action ComponentCompleted;
    }
}
