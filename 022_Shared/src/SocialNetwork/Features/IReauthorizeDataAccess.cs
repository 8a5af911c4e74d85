using System.Threading.Tasks;

namespace SocialNetwork.Features
{
    // The user's grant of data access to the app expires; the network can ask them to renew it.
    public interface IReauthorizeDataAccess
    {
        bool IsDataAccessExpired();

        Task ReauthorizeDataAccess();
    }
}
