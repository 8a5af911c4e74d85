/*
 * Read-only club message that pairs a message type with optional progress data, which is null when
 * the constructor gets none.
 */
namespace BRITEVEX.Shared.SlotoClub.Model.Dto
{
    public class SlotoClubMessageDto : ISlotoClubMessage
    {
        private SlotoClubMessageType _type;
        private SlotoClubProgressMessage _data;

        public SlotoClubMessageDto(SlotoClubMessageType type, SlotoClubProgressMessage data = null)
        {
            _type = type;
            _data = data;
        }

        public SlotoClubMessageType Type
        {
            get { return _type; }
        }

        public SlotoClubProgressMessage Data
        {
            get { return _data; }
        }
    }
}
