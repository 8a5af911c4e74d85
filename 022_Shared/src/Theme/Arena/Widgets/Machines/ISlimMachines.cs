using System;
using Evtero.Effect;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Contracts.Arena
{
    public interface ISlimArenaComponent : IArenaComponent, IControllerComponent
    {
         event Action ComponentCompleted;
    }
}
