/*
 * Handler for AppException: CanHandle tests a match, and Process handles it asynchronously.
 */
using System.Threading.Tasks;
using Core;

namespace BRITEVEX.Shared.API.Infra
{
    public interface IExceptionProcessor
    {
        Task Process(AppException ex);

        bool CanHandle(AppException exception);
    }
}
