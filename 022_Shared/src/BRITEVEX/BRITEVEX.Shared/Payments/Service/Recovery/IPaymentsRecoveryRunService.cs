/*
 * Single async Run entry point for payments recovery.
 */
using System.Threading.Tasks;

namespace BRITEVEX.Shared.Payments.Service.Recovery
{
    public interface IPaymentsRecoveryRunService
    {
        Task Run();
    }
}
