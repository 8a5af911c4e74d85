/*
 * Wraps a LoadingResult with the controller that produced it, passing the controller to the base
 * class.
 */
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Arena.Load
{
    public class LoadResult : ControllerResultBase
    {
        /// <summary>
        /// Readonly, so it is fixed once the constructor assigns it.
        /// </summary>
        public readonly LoadingResult Result;

        public LoadResult(ControllerBase controller, LoadingResult result) : base(controller)
        {
            Result = result;
        }
    }
}
