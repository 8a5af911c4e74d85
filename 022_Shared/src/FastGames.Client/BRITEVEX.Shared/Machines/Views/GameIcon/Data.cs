/*
 * Data types for scroll-list separators and room titles. The separator types pass only a new-game
 * flag to PageSeparatorData, and the room-title type adds its title kind to an arena icon model
 * built as RoomTitle.
 */
using BRITEVEX.Games.API.Model;

namespace BRITEVEX.Shared.Machines.Views.GameIcon
{
    public class EmptyPageSeparatorData : PageSeparatorData
    {
        /// <summary>
        /// The flag defaults to off when omitted.
        /// </summary>
        public EmptyPageSeparatorData(bool newGameIndicator = false) : base(newGameIndicator)
        {
        }
    }

    public class FaceliftPageSeparatorData : PageSeparatorData
    {
        public FaceliftPageSeparatorData(bool newGameIndicator) : base(newGameIndicator)
        {
        }
    }

    public class SlotoClubSeparatorData : PageSeparatorData
    {
        /// <summary>
        /// Always built with the new-game flag off.
        /// </summary>
        public SlotoClubSeparatorData() : base(false)
        {
        }
    }

    public class RoomTitleData : BRITEVEX.Games.API.Model.ArenaIconViewModel
    {
        public readonly BRITEVEX.Games.API.Model.RoomTitleType RoomTitleType;

        public RoomTitleData(
            BRITEVEX.Games.API.Model.RoomTitleType roomTitleType
        ) : base(ArenaIconType.RoomTitle)
        {
            this.RoomTitleType = roomTitleType;
        }
    }
}
