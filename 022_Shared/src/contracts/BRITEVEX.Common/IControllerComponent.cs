/*
 * Lets a component expose its controller as a read-only property.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Contracts.Common
{
    public interface IControllerComponent
    {
        ControllerBase Controller { get; }
    }
}
