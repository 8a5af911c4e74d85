/*
 * Response shape exposing only a read-only ServiceMessage property.
 */
using BRITEVEX.Shared.API.Model;

namespace BRITEVEX.Shared.API.Infra
{
    public interface IPlainResponse
    {
        ServiceMessage ServiceMessage { get; }
    }
}
