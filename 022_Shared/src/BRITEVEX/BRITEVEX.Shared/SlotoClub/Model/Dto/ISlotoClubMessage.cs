/*
 * One club message: its type plus its progress message data.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public interface ISlotoClubMessage
    {
        SlotoClubMessageType Type { get; }
        SlotoClubProgressMessage Data { get; }
    }
}
