/*
 * Machine-layer base for controller results; its protected constructor leaves creation to
 * subclasses.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Machines.Controllers
{
    public class ResultBase : ControllerResultBase
    {
        protected ResultBase(ControllerBase controller) : base(controller)
        { }
    }
}
