/*
 * Pairs a popup's result task with a derived IsCompleted task. That task yields true only when the
 * result is non-null and marked completed.
 */
using System.Threading.Tasks;
using SYDENOR.Common.UI;

namespace BRITEVEX.AutofacExtensions.Controllers
{
    public class PopupShowing<TResult>
    {
        public PopupShowing(Task<OperationResult<TResult>> result)
        {
            Result = result;
            IsCompleted = WhenCompleted(result);
        }

        public Task<OperationResult<TResult>> Result { get; }

        public Task<bool> IsCompleted { get; }

        private static async Task<bool> WhenCompleted(Task<OperationResult<TResult>> result)
        {
            // A faulted or cancelled result task makes IsCompleted end the same way, because await
            // rethrows.
            var operationResult = await result;
            return operationResult != null && operationResult.IsCompleted;
        }
    }
}
