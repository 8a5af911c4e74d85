/*
 * The states a channel can be in: stopped, playing, paused or finished.
 */
namespace BRITEVEX.AnimationPlayer.Types
{
    public enum ChannelStatus
    {
        Stopped,
        Playing,
        Paused,
        Finished
    }
}
