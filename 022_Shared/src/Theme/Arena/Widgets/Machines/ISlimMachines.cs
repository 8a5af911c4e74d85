/*
 * Extends the arena component with a ComponentCompleted event; IArenaComponent already inherits
 * IControllerComponent, so listing it again adds no member.
 */
using System;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using BRITEVEX.Contracts.Common;

namespace BRITEVEX.Contracts.Arena
{
    public interface ISlimArenaComponent : IArenaComponent, IControllerComponent
    {
         event Action ComponentCompleted;
    }
}
