using System.Threading.Tasks;
using SYDENOR.Common;

namespace BRITEVEX.Shared.API.Infra
{
    public interface IExceptionProcessor
    {
        Task Process(AppException ex);

        bool CanHandle(AppException exception);
    }
}
