using BRITEVEX.AnimationPlayer.Types;

namespace BRITEVEX.AnimationPlayer.Contracts
{
    /// <summary>A channel's live state: the same object follows the channel while it plays.</summary>
    public interface IChannelState
    {
        ChannelStatus Status { get; }
    }
}
