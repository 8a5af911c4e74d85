/*
 * Lets a network report expired data access and run an asynchronous reauthorization.
 */
using System.Threading.Tasks;

namespace SocialNetwork.Features
{
    public interface IReauthorizeDataAccess
    {
        bool IsDataAccessExpired();

        Task ReauthorizeDataAccess();
    }
}
