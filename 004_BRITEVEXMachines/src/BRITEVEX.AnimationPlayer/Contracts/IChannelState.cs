/*
 * Read-only view of a channel that exposes only its current status.
 */
using BRITEVEX.AnimationPlayer.Types;

namespace BRITEVEX.AnimationPlayer.Contracts
{
    public interface IChannelState
    {
        ChannelStatus Status { get; }
    }
}
