/*
 * Builds a child controller and attaches it to a parent. It then awaits the child's result under
 * the parent's stop token.
 */
using System.Threading.Tasks;
using Core.Controllers.Infra;
using SYDENOR.Common.Controllers.Infra;

namespace SYDENOR.Common.Controllers
{
    public static class ControllerBuilderExtensions
    {
        public static async Task<TResult> AddAndWaitResult<T, TResult>(this ControllerBase parent, ControllerBuilder<T> builder)
            where T : ControllerWithResultBase<TResult>
        {
            // The parent's view context is applied only when it exists. Otherwise the builder
            // keeps whatever context it already had.
            if (parent.ViewContext != null)
            {
                builder.WithContext(parent.ViewContext);
            }
            T controller = await builder.BuildAsync();
            parent.AddController(controller);
            // The child is started here only when the parent is in the Starting state.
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
