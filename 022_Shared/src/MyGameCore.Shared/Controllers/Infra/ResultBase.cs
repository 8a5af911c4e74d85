/*
 * Result objects derive from this; its protected constructor prevents direct instantiation.
 */
namespace SYDENOR.Common.Controllers.Infra
{
    public class ResultBase : ControllerResultBase
    {
        protected ResultBase(ControllerBase controller)
            : base(controller)
        {
        }
    }
}
