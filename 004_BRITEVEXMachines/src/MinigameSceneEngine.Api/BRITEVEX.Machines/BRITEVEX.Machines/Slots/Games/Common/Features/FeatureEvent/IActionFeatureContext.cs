/*
 * Context for feature actions: a position-on-reels DTO and a channel-controllable animation
 * player.
 */
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.SlotState.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent
{
    public interface IActionFeatureContext
    {
        PositionOnReelsDto PositionOnReelsDto { get; }

        IChannelControllable AnimationPlayer { get; }
    }
}
