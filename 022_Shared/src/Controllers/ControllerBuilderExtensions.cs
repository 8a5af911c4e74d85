using System.Threading.Tasks;
using Core.Controllers.Infra;
using SYDENOR.Common.Controllers.Infra;

namespace SYDENOR.Common.Controllers
{
    public static class ControllerBuilderExtensions
    {
        /// <summary>
        /// Builds the child in the parent's view context, adds it (started with its parent) and waits for its result;
        /// the child is then removed (stopped and disposed). Stopping the parent cancels the wait.
        /// </summary>
        public static async Task<TResult> AddAndWaitResult<T, TResult>(this ControllerBase parent, ControllerBuilder<T> builder)
            where T : ControllerWithResultBase<TResult>
        {
            if (parent.ViewContext != null)
            {
                builder.WithContext(parent.ViewContext);
            }
            T controller = await builder.BuildAsync();
            parent.AddController(controller);
            if (parent.State == ControllerState.Starting)
            {
                controller.Start();
            }
            try
            {
                return await controller.Result.WaitAsync(parent.StopToken);
            }
            finally
            {
                parent.RemoveController(controller);
            }
        }
    }
}
