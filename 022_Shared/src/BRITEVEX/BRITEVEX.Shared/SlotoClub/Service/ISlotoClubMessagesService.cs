/*
 * Club messages service with a single Initialize call.
 */
namespace BRITEVEX.Shared.SlotoClub.Service
{
    public interface ISlotoClubMessagesService
    {
        void Initialize();
    }
}
