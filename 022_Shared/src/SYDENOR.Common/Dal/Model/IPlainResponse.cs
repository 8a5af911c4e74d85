/*
 * Contract for a response that carries only a ServiceMessage.
 */
namespace SYDENOR.Common.Dal.Model
{
    public interface IPlainResponse
    {
        ServiceMessage ServiceMessage { get; }
    }
}
